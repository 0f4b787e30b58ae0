/*
 * Revive-then-dash buff. Creation starts a coroutine that revives the owner, stops its motion and
 * moves it to a random fly position, holding IsStart false for one second while invincible. A
 * frame after play resumes, it navigates with magnet on for 10 s plus RushTimeUp and shows the
 * pause button. OnFixedUpdate eases speed as the 3001 dash does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buff_3003_技能 : Buff {

    private float maxLifeSecondLeft = 10f;

    public Buff_3003_技能() {
    }
    public override string name {
        get {
            return "冲刺";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_3003_技能();
    }

	IEnumerator reRotation() {
		ownergo.GameRevive();
		ownergo.rigidbody.velocity = Vector3.zero;
		ownergo.rigidbody.angularVelocity = Vector3.zero;
		ownergo.ToRandomFlyPos(true);
		ShouldBeInvincible = true;
		PlayerInfo.IsStart = false;
		yield return new WaitForSeconds(1f);
		PlayerInfo.IsStart = true;
		PlayerInfo.Player.WaitToDie = false;
		yield return 1;
		ownergo.NavigateQ = QuanManage.GetNextQuan().NextQuan;
		IsActive = true;
		ShouldBeInNavigate = true;
		ShouldBeUseMagnet = true;
		// Raised before LifeSecondLeft is set so the easing spans the longer time; a RushTimeUp of
		// 2 gives 12 s.
		maxLifeSecondLeft += PlayerInfo.CharProp.RushTimeUp;
		LifeSecondLeft = maxLifeSecondLeft;

		UIManage.Instance.UIGame.暂停按钮.gameObject.SetActive(true);
	}

	public override void OnCreate() {
		ownergo.StartCoroutine(reRotation());
		base.OnCreate();
	}

	public override void OnFixedUpdate() {
        float delta = (maxLifeSecondLeft - LifeSecondLeft) / maxLifeSecondLeft;
        Vector3 velocity = ownergo.rigidbody.velocity.normalized * Mathf.Lerp(ownergo.NavigateSpeed, ownergo.InitialVelocity, delta);
        if (!float.IsNaN(velocity.x))
            ownergo.rigidbody.velocity = velocity;
        base.OnFixedUpdate();
    }
}
