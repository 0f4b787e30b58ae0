/*
 * Adds debug hotkeys that act only in the Windows editor. Digit keys add buffs 0–9 and keypad
 * digits add buffs 10–19. K and L add pets 405 and 406. M flags every 未完成 quest as gifted and
 * saves. N adds every configured pet.
 */
using UnityEngine;

public class PlayerTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            for (int i = 0; i < 10; i++)
            {
                // The key code is computed by offset from Alpha0, so Alpha3 maps to buff 3 and
                // Keypad3 maps to buff 13 on the line below.
                if (Input.GetKeyDown((KeyCode)((int)KeyCode.Alpha0 + i)))
                {
                    PlayerInfo.Player.buffctrl.AddBuff(0 + i);
                }
                if (Input.GetKeyDown((KeyCode)((int)KeyCode.Keypad0 + i)))
                {
                    PlayerInfo.Player.buffctrl.AddBuff(10 + i);
                }
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                PlayerInterface.AddPet(405);
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                PlayerInterface.AddPet(406);
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                //完成所有任务...
                foreach (AchievementData a in QuestMain.datalist)
                {
                    // Only quests still in 未完成 get their gifted flag set, and the flag is indexed
                    // by each quest's index id.
                    if (a.Status == AchievementStatus.未完成)
                    {
                        PlayerInfo.Prop.DailyQuestGifted[a.index] = true;
                    }
                }
                PlayerSave.SaveQuestAndAchieve();
            }
            if (Input.GetKeyDown(KeyCode.N))
            {
                foreach (var p in PetConfig.PetConfigList)
                {
                    PlayerInterface.AddPet(p.Value.id);
                }
            }
        }
	}
}
