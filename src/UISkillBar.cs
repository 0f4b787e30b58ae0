/*
 * Slider showing the current skill's power: ShowBar hides the bar when the skill type is 无效 and
 * otherwise sets its sprites, after which Update copies power into the slider each frame.
 */
using UnityEngine;

public class UISkillBar : MonoBehaviour {

    public static UISkillBar Instance = null;

    UISlider bar;

    /// <summary>
    /// Starts true, so ShowBar must assign bar before Update runs on an active bar.
    /// </summary>
    bool haveskill = true;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {

    }

    void Update()
    {
        UpdatBar();
    }

    public void ShowBar()
    {
        if (PlayerInfo.Player.skillctrl._skill.type == Skill.SkillType.无效)
        {
            gameObject.SetActive(false);
            haveskill = false;
        }
        else
        {
            gameObject.SetActive(true);
            haveskill = true;
            bar = GetComponent<UISlider>();
            // Sprite names are the skill's iconPath with _0 for the background and _1 for the
            // foreground.
            bar.backgroundWidget.gameObject.GetComponent<UISprite>().spriteName = PlayerInfo.Player.skillctrl._skill.iconPath + "_0";
            bar.foregroundWidget.gameObject.GetComponent<UISprite>().spriteName = PlayerInfo.Player.skillctrl._skill.iconPath + "_1";
            UpdatBar();
        }
    }
    void UpdatBar()
    {
        if (!haveskill)
        {
            return;
        }

        bar.value = PlayerInfo.Player.skillctrl._skill.power;
    }
}
