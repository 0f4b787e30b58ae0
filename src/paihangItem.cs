using UnityEngine;

/// <summary>
/// Holds the UI parts of one leaderboard row, which PaihangList fills in.
/// </summary>
public class paihangItem : MonoBehaviour
{
    public UISprite BG;
    public UISprite PaiNum;
    public UISprite Tou;
    public UILabel LpaiNum;
    public UILabel LName;
    public UILabel LData;
    PlayerRankingData datas;
    // Use this for initialization
    void Start ( )
    {
    
    }
    // Update is called once per frame
    void Update ( )
    {
    
    }
}
