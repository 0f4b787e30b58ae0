// Stands in for the Menu scene: MenuManage and the panels it drives. Only the frame is here; each panel
// (shop, pets, quests, characters, leaderboard, settings) is built in its own Scenes.Menu.<Name>.cs.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMenu()
    {
        Obj("Camera").AddComponent<Camera>();
        Obj("MenuManage").AddComponent<MenuManage>();
        Obj("StartMenuLightMap").AddComponent<StartMenuLightMap>();
        BuildMenuShop();
        BuildMenuPets();
        BuildMenuQuests();
        BuildMenuCharacters();
        BuildMenuPaihang();
        BuildMenuSettings();
    }
}
