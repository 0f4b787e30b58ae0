// Stands in for the Logo scene: the studio logo that UILogo moves in, shakes and fades, then loads Start.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLogo()
    {
        GameObject logo = Obj("Logo");
        var ui = logo.AddComponent<UILogo>();
        ui.LogoAnim = Child<Animator>(logo, "LogoAnim");
        ui.LogoAnim.enabled = false;            // UILogo turns it on when the logo lands
        ui.LogoMat = new Material(Shader.Find("Transparent/Diffuse"));
        Obj("Camera").AddComponent<Camera>();
    }
}
