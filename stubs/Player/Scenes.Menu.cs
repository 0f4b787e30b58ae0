// Stands in for the Menu scene: MenuManage and the panels it drives. Only the frame is here; the jobs on
// the menu add the entries they need (character slots, shop lists, ...) in this file.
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
