/*
 * Logo intro: the material's alpha is zeroed and the object slides to (0,0,1.5) in 1 s. It then
 * shakes and starts its animator, and after a 0.5 s delay it fades alpha to 1 over 1 s before
 * loading the Start scene.
 */
using UnityEngine;
using System.Collections;

public class UILogo : MonoBehaviour 
{
	public Animator LogoAnim;
	public Material LogoMat;
	/// <summary>
	/// This must stay a property named logo_trans, since the fade tween reaches it by that string.
	/// </summary>
	public float logo_trans{ get; set; }
	void Start()
	{
		Color color = LogoMat.GetColor("_Color");
		color.a = 0;
		LogoMat.SetColor("_Color",color);
		Go.to( transform, 1, new GoTweenConfig().position( new Vector3(0,0,1.5f), false).setEaseType( GoEaseType.Linear ).onComplete( a =>
			{
				transform.shake(0.5f, new Vector3(0.15f, 0.15f, 0.3f), GoShakeType.Position , 1,false);
				LogoAnim.enabled = true;
				Go.to(this, 1, new GoTweenConfig().floatProp("logo_trans", 1f, false).setDelay(0.5f).onUpdate(ab=>
				{
					color = LogoMat.GetColor("_Color");
					color.a = logo_trans;
					LogoMat.SetColor("_Color",color);
					
				}).onComplete(ab=>
				{
					StartCoroutine(toStart());
			}));
			}));
	}
	
	
	void Update()
	{
	}
	
	IEnumerator toStart()
	{
		yield return Application.LoadLevelAsync("Start");
	}
}
