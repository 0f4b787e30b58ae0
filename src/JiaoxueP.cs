using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 教学: first-time help pages on the UITongyong root, one child page each. A page whose
/// PlayerProp.jx flag is set is skipped; Close (the page's close button) sets the flag, hides the
/// page, calls back and opens the next waiting page.
/// </summary>
public class JiaoxueP : MonoBehaviour {

	public GameObject 玩法;
	public GameObject 体力;
	public GameObject 宠购;
	public GameObject 宠合;
	public GameObject 宠物;
	public GameObject 技能;
	public GameObject 升级;
	public GameObject 任务;

	class Page {
		public GameObject go;
		public int flag;
		public System.Action callback;
	}
	List<Page> pages = new List<Page>();

	public void Show玩法(System.Action _callback) { Show(玩法, PlayerProp.jx玩法, _callback); }
	public void Show体力(System.Action _callback) { Show(体力, PlayerProp.jx体力, _callback); }
	public void Show宠购() { Show(宠购, PlayerProp.jx宠购, null); }
	public void Show宠合() { Show(宠合, PlayerProp.jx宠合, null); }
	public void Show宠物() { Show(宠物, PlayerProp.jx宠物, null); }
	public void Show技能() { Show(技能, PlayerProp.jx技能, null); }
	public void Show升级() { Show(升级, PlayerProp.jx升级, null); }
	public void Show任务() { Show(任务, PlayerProp.jx任务, null); }

	void Show(GameObject go, int flag, System.Action callback)
	{
		if (PlayerInfo.Prop.GetTrainingFlgs(flag))
		{
			if (callback != null)
				callback();
			return;
		}
		// A page already open or waiting is not queued twice.
		foreach (Page p in pages)
		{
			if (p.flag == flag)
				return;
		}
		Page page = new Page();
		page.go = go;
		page.flag = flag;
		page.callback = callback;
		pages.Add(page);
		if (pages.Count == 1)
			go.SetActive(true);
	}

	public void Close()
	{
		if (pages.Count == 0)
			return;
		Page page = pages[0];
		pages.RemoveAt(0);
		PlayerInfo.Prop.SetTrainingFlgs(page.flag, true);
		page.go.SetActive(false);
		if (pages.Count > 0)
			pages[0].go.SetActive(true);
		if (page.callback != null)
			page.callback();
	}
}
