 /*
  * Drives the flying player through a ring course, from the start sequence through launch and
  * flight to death and revival. Awake loads the save and applies purchased spawn-chance goods.
  * PlayerInit, GameStart and GameRevive reset the player and launch it toward the next ring from
  * QuanManage. Update reads steering, sets gravity and damping from the distance to that ring,
  * pulls in gifts and flashes a warning colour; FixedUpdate adds up flight distance, copies
  * invincibility, navigation and magnet flags from BuffCtrl, slows and banks the player, and calls
  * Die below DieHeight. The ModelID, PlayerScale, InNavigate, IsInvincible and IsRagDoll setters
  * run their side effects only when the value changes. The file also holds a 1-based bit-flag set
  * and save records for bought goods and pets.
  */
 using System.Collections;
using UnityEngine;
using System;

public class PlayerController : MonoBehaviour
{
	[HideInInspector]
	public bool UseMagnet = false;
	public float MagnetRange;
	public ZuanquanCam zuanquancam;  			// 相机控制脚本
	public BuffCtrl buffctrl;  					// Buff控制脚本
	public SkillCtrl skillctrl;					// Skill控制脚本
	public PetCtrl petctrl;  					// 宠物控制脚本

	public SkinnedMeshRenderer SMR;				// 腮红
	public GameObject PlayerModel;						// 角色模型父物体
	public Animator PlayerModelAnimator;				// 角色模型动画控制器
	public GameObject GoCollision;                      // 玩家碰撞检测
	public GameObject GoCollisionGift;                  // 玩家吃尘道具碰撞检测
	public GameObject GoCollisionChecker;               // 玩家地遁道具碰撞检测
	public GameObject Head;                       		// 玩家头部
	public int[] DieRushBuff;                           // 死亡后重来获得的buff

	public GameObject[] ModelList;						// 多个模型
	public GameObject[] RagDollList;					// 多个尸体
	[HideInInspector]
	public bool WaitToDie = false;
	public PlayerCollisionCheck PCC;

	static public Vector3 起始点 = new Vector3(34.2f,16.85f,1.2f); // 起始点
	
	static public Vector3 StartPos = new Vector3(34.2f,13.85f,-7.2f); // 起始点
	static public Vector3 CameraPos = new Vector3(1f,3f,5f); // 相机点  

	/// <summary>
	/// Starts true so that the first assignment of false in Start passes the setter's equality
	/// guard and activates GoCollision.
	/// </summary>
	bool m_IsInvincible = true;   //否无敌了
	/// <summary>
	/// Starts true for the same reason: Start's assignment of false calls UIManage.IsDaohang and
	/// picks a random fly pose.
	/// </summary>
	bool m_InNavigate = true;		// 导航中
	public Quan NavigateQ;							// 将要导航的圈子
	float m_PlayerScale = 1.0f;               // 目前玩家大小
	float m_PlayerScaleTimeSpand = 0;         // 过程变大或变小中用到的时间
	
	public float InitialVelocity;       // 初始速度                    
	public float Damping;           // 阻力			
	public float Gravity;			// 重力
	public float StartAngel;		// 刚开始穿过圈圈的时候的朝向
	public float NavigateSpeed;		// 导航飞行速度
	public float MaxTurnAngelPerSec;	// 每秒最多转多少度
	public float DieHeight;			// 死亡高度 y
	int m_ModelID;					// 模型ID
	
	/// <summary>
	/// Local position saved by To起始; Run moves the player back toward it during the countdown.
	/// </summary>
	Vector3 FlyPos;
	bool isRun = false;
	float transPer = 0;
	bool m_IsRagDoll = false;					// Should RagDoll
	/// <summary>
	/// Steering rate in degrees per second (0 or ±MaxTurnAngelPerSec), set in Update and applied in
	/// UpdateDirection.
	/// </summary>
	float hinput = 0;							// 水平转向控制
	/// <summary>
	/// Despite its name, this holds the player's forward direction at the end of the previous
	/// physics step, which UpdateDirection compares with the current facing.
	/// </summary>
	Vector3 lastFrameVelocity = Vector3.zero;
	bool transToRed = true;
	/// <summary>
	/// Original local Y of each model, indexed by model ID; null slots stay 0. SetPlayerScale
	/// scales this offset.
	/// </summary>
	float[] modelyoffsetdef;						// 模型原有Y轴补偿
	Vector3 InitPos = Vector3.zero;

	/// <summary>
	/// One inactive ragdoll of the current model, created ahead of time so IsRagDoll can use it
	/// instead of instantiating at death.
	/// </summary>
	GameObject CorpseGoForUse;
	GameObject CorpseGo;
	
	void Awake()
	{
		// PlayerInfo.Player must be set and the save loaded before the loop below and the goods
		// pass, which read PlayerInfo.Prop.
		Application.targetFrameRate = 30;
		PlayerInfo.Player = this;
		PlayerSave.LoadAll();
		++PlayerInfo.OtherInfo.StartGameCount;
		
		modelyoffsetdef = new float[ModelList.Length];
		for (int i = 0; i < ModelList.Length; i++)
		{
			if (ModelList[i] != null)
			{
				modelyoffsetdef[i] = ModelList[i].transform.localPosition.y;
			}
		}
		// Runs once per scene load, after LoadAll, so it sees the loaded purchase list.
		应用提高刷新率道具();
	}
	
	/// <summary>
	/// For each bought good with a count above zero whose sell entry is AddItemSpawnChance with at
	/// least two args, the good adds a buff, raises that gift type's weight and uses up one unit.
	/// </summary>
	private void 应用提高刷新率道具()
	{
		for (int i = 0; i < PlayerInfo.Prop.buyGoodList.Count; i++)
		{
			GoodList.GoodOne gl;
			if (PlayerInfo.Prop.buyGoodList[i].count > 0
				&& GoodList.SellGoodList.TryGetValue(PlayerInfo.Prop.buyGoodList[i].index,out gl)
				&& gl.type == GoodList.GoodType.AddItemSpawnChance
				&& gl.args.Length >= 2)
			{
				LevelData.GiftType gt = (LevelData.GiftType)((int)gl.args[0]);
				// The buff ID is 4000 plus the gift type's integer value; the buff records the
				// good it came from.
				Buff b = buffctrl.AddBuffImmediately(4000 + (int)gt);
				b.fromgood = gl;
				float imp = (float)Convert.ChangeType(gl.args[1], typeof(float));
				float base_imp = gl.args.Length >= 3 ? (float)Convert.ChangeType(gl.args[2], typeof(float)) : 0 ;
				float nowgift_imp;
				// The weight changes only if GiftTypeGods already has this gift type. Example:
				// weight 10, args[1] 0.5, args[2] 2 gives 10 × 1.5 + 2 = 17.
				if (LevelData.GiftTypeGods.TryGetValue(gt,out nowgift_imp))
				{
					LevelData.GiftTypeGods[gt] = nowgift_imp * (1+imp) + base_imp;
				}
				PlayerInterface.DelBuyGood(PlayerInfo.Prop.buyGoodList[i].index, 1);
			}
		}
	}
	
	void Start()
	{
		// PlayerInit later restores this position.
		InitPos = transform.position;
		PlayerInfo.ReSet();
		// The ModelID setter ignores a choice of 0 or less, an index past the end of ModelList, or
		// an empty slot.
		ModelID = PlayerInfo.Prop.ModelChoice;
		IsInvincible = false;	// 开始时玩家不无敌
		InNavigate = false;		// 不进入导航
		UseMagnet = false;		// 开始时玩家不开启磁石
		buffctrl.SetStoreBuff();		// 读存档中的Buff
		PlayerScale = 1.0f;		// 开始大小恢复为1
		AchievementMain.OnGameStart();
		QuestMain.OnGameStart();
	}
	
	void Update()
	{		
		hinput = 0;
		// Steering is read only while speed is above 1. Sources are tried in order, and a later
		// one is used only when the earlier ones gave nothing.
		if (rigidbody.velocity.magnitude > 1)
		{
			if (hinput == 0)
			{
				float xinput = Input.GetAxis("Horizontal");
				if (Mathf.Abs(xinput) > 0)
				{
					hinput = xinput > 0 ? MaxTurnAngelPerSec : -MaxTurnAngelPerSec;
				}
			}
			
			if (hinput == 0)
			{
				if (Input.GetMouseButton(0) && Input.touchCount <= 1)
				{
					Vector2 mouse = Input.mousePosition;
					// The screen is split into thirds. With a width of 900, x below 300 turns
					// left, above 600 turns right, and the middle does nothing.
					if (mouse.x < Screen.width / 3f)
					{
						hinput = -MaxTurnAngelPerSec;
					}
					else if (mouse.x > Screen.width / 3f * 2f)
					{
						hinput = MaxTurnAngelPerSec;
					}
				}
			}
			
			// Tilt within ±0.05 is treated as no input.
			if (PlayerInfo.Setting.IsGyroON && hinput == 0)
			{
				float xinput = Input.acceleration.x;
				if (xinput >= 0.05f)
				{
					hinput = MaxTurnAngelPerSec;
				}
				else if (xinput <= -0.05f)
				{
					hinput = -MaxTurnAngelPerSec;
				}
			}

			// The base gravity is 10 while a death is pending, else 0; the distance tiers below
			// override it. Example with Quan_Distance 20 and a distance of 45: only the first two
			// tiers match, giving Gravity 3 and Damping 1. Past 60, damping drops back to 0.
			Gravity = WaitToDie ? 10 : 0;
			Damping = 0;
			float QuanDis = Vector3.Distance(transform.position,QuanManage.GetNextTrans().position);
			if (QuanDis > PlayerInfo.Quan_Distance) { Gravity = 2f; }
			if (QuanDis > PlayerInfo.Quan_Distance * 1.5f) { Gravity = 3f; Damping = 1; }
			if (QuanDis > PlayerInfo.Quan_Distance * 2.5f) { Gravity = 4f; Damping = 2; }
			if (QuanDis > PlayerInfo.Quan_Distance * 3f) { Gravity = 6f; Damping = 0; }

			if (!PlayerInfo.IsDie)
			{	
				// In navigation, pitch and yaw ease toward the velocity direction and roll is
				// kept; otherwise yaw snaps to the velocity and pitch and roll are kept.
				Vector3 euAngle = transform.rotation.eulerAngles;
				Vector3 factAngel = Quaternion.LookRotation(rigidbody.velocity.normalized).eulerAngles;
				if (InNavigate)
				{	// 导航飞行中使玩家自身朝飞行方向倾斜
					Quaternion plyrotate = Quaternion.Euler(new Vector3(factAngel.x,factAngel.y,euAngle.z));
					transform.rotation = Quaternion.Lerp(transform.rotation,plyrotate,Time.deltaTime*3);
				}else{
					Quaternion plyrotate = Quaternion.Euler(new Vector3(euAngle.x,factAngel.y,euAngle.z));
					transform.rotation = plyrotate;
				}
			}
		}
		
		// 处理大小转变
		if ( m_PlayerScale != PlayerModel.transform.localScale.x)
		{
			// The lerp runs from the current scale, not the starting one, and the time value grows
			// by deltaTime/10 per frame, so the target is reached exactly once about ten seconds
			// have passed. Setting PlayerScale resets the time to 0.
			m_PlayerScaleTimeSpand += Time.deltaTime/10;
			float setto = Mathf.Lerp(PlayerModel.transform.localScale.x,m_PlayerScale,m_PlayerScaleTimeSpand);
			SetPlayerScale(setto);
		}

		// The sphere's radius is MagnetRange when the magnet is on and 2 when it is off, and the
		// layer mask limits it. Only colliders registered in Gift.GiftList react.
		Collider[] giftColliders = Physics.OverlapSphere(transform.position, UseMagnet ? MagnetRange : 2f, 512);
		if ( giftColliders != null && giftColliders.Length > 0)
		{
			for (int i = 0 ; i < giftColliders.Length; i++)
			{
				Gift gift;
				if ( Gift.GiftList.TryGetValue(giftColliders[i].gameObject, out gift))
				{
					gift.FlyTo(this.gameObject, UseMagnet);
				}
			}
		}
		
		// The Animator's STATUS is forced to 4 on every frame of navigation.
		if (m_InNavigate)
		{
			if (PlayerModelAnimator.GetInteger("STATUS") != 4)
				PlayerModelAnimator.SetInteger("STATUS" , 4);
		}
		
		// This changes the shared material, so every renderer using it changes colour; OnGameEnd
		// and the ModelID setter put it back to white.
		if (ShowWarring())
		{
			Color col1 = Color.white;
			Color col2 = Color.red;
			Color nowcol = SMR.sharedMaterial.color;
			Color nowfrom;
			Color nowtarget;
			if (transToRed)
			{
				nowfrom = col1;
				nowtarget = col2;
			}else{
				nowfrom = col2;
				nowtarget = col1;
			}
			// At 3 per second each white-to-red or red-to-white leg takes about a third of a
			// second. Lerp clamps, so the colour lands exactly on the target, which flips the
			// direction.
			transPer += Time.deltaTime * 3;
			nowcol.r = Mathf.Lerp( nowfrom.r , nowtarget.r , transPer);
			nowcol.g = Mathf.Lerp( nowfrom.g , nowtarget.g , transPer);
			nowcol.b = Mathf.Lerp( nowfrom.b , nowtarget.b , transPer);
			nowcol.a = Mathf.Lerp( nowfrom.a , nowtarget.a , transPer);
			SMR.sharedMaterial.color = nowcol;
			if (nowcol == nowtarget)
			{ transToRed = !transToRed; transPer = 0; }
		}else{
			if (SMR.sharedMaterial.color != Color.white)
				SMR.sharedMaterial.color = Color.white;
		}
		
		if (isRun) Run();

		// 出现新纪录
		if (IsShowedNewReg && PlayerInfo.Prop.HeightistFlyDistance > 100 
		    && PlayerInfo.Prop.HeightistFlyDistance < PlayerInfo.Runtime.FlyDistance)
		{
			// This fires once per run, when the flight distance passes a stored best of over 100.
			// The flag is cleared only when an Animator is present.
			UIHUD.Instance.ShowBILIBILI();
			ShowFireworks();
			if (PlayerModelAnimator)
			{
				Debug.Log("新纪录！在" + PlayerInfo.Runtime.FlyDistance + "米，打破了" + PlayerInfo.Prop.HeightistFlyDistance + "米的老记录。");
				IsShowedNewReg = false;
				
				if (PlayerInfo.Prop.HeightistFlyDistance > 100 && !InNavigate)
					PlayerModelAnimator.SetInteger("STATUS",5);
			}
		}

		buffctrl.OnUpdate();
	}

	/// <summary>
	/// Returns true when the magnet or enlarge buff has under 3 seconds left, when the 无敌导航内 buff
	/// exists at all, or when navigation ends within 3 seconds. A dead player never shows the
	/// warning.
	/// </summary>
	bool ShowWarring()
	{
		if (PlayerInfo.IsDie) return false;
		Buff b;
		b = buffctrl.FindBuff( (int)Buff.BuffID.磁铁);
		if ( b != null && b.LifeSecondLeft < 3) { return true; }
		b = buffctrl.FindBuff( (int)Buff.BuffID.变大);
		if ( b != null && b.LifeSecondLeft < 3) { return true; }
		b = buffctrl.FindBuff( (int)Buff.BuffID.无敌导航内);
		if ( b != null) { return true; }
		if (InNavigate && buffctrl.TimeToInNavigateEnd < 3) { return true; }
		return false;
	}
	
	/// <summary>
	/// The intro runs in order To起始, To321, ToGO. This first step saves the current position and
	/// parks the player and camera at StartPos.
	/// </summary>
	public void To起始()
	{
		zuanquancam.isQipao = true;
		isRun = false;
		FlyPos = transform.localPosition;
		transform.position = StartPos;
		zuanquancam.pkCam.transform.position = StartPos + CameraPos;
		SetAnimationStatus( 0 );
	}

	/// <summary>
	/// isRun makes Update call Run every frame until ToGO clears it.
	/// </summary>
	public void To321()
	{
		Debug.Log("To321()");
		isRun = true;
		SetAnimationStatus( 31 );
		StartCoroutine(IE_To321());
	}
	
	IEnumerator IE_To321()
	{
		// After the 2.5 s countdown, the bubble camera mode ends and the Animator moves from
		// status 31 to 32.
		yield return new WaitForSeconds( 2.5f );
		zuanquancam.isQipao = false;
		SetAnimationStatus( 32 );
	}
	
	/// <summary>
	/// Run this instance.
	/// </summary>
	void Run()
	{
		// Moves toward FlyPos at 3 units per second.
		transform.localPosition = Vector3.MoveTowards(transform.localPosition,FlyPos,Time.deltaTime * 3);
	}
	
	/// <summary>
	/// To the go.独自穿过最后一个圈圈
	/// </summary>
	public void ToGO()
	{
		isRun = false;
		Vector3 nextpos = QuanManage.GetNextTrans().position;
		transform.LookAt( nextpos );
		// Launches the player at a fixed speed of 40 toward the next ring.
		rigidbody.velocity = 40f * transform.forward;
	}

	/// <summary>
	/// To the random other model.
	/// </summary>
	public void ToRandomOtherModel()
	{
		// Random.Range with ints gives 1 or 2, and values at or above the current ID are shifted
		// up one. ID 1 gives 2 or 3, ID 2 gives 1 or 3, and ID 3 gives 1 or 2.
		int rand = UnityEngine.Random.Range(1,3);	//1~2
		if (rand >= ModelID)
		{	//ModelID=1,no1. ModelID=2,no2
			rand++;
		}
		ModelID = rand;
	}

	public void ToRandomModel()
	{
		int rand = UnityEngine.Random.Range(1,4);	//1~3
		ModelID = rand;
	}
		
	/// <summary>
	/// Sets the animation status.
	/// </summary>
	/// <param name="status">Status.</param>
	public void SetAnimationStatus(int status)
	{
		PlayerModelAnimator.SetInteger("STATUS",status);
	}

	public int GetAnimationStatus()
	{
		return PlayerModelAnimator.GetInteger("STATUS");
	}

	public void ToRandomFlyPos(bool IsChangeNow = true)
	{
		int rand = UnityEngine.Random.Range(1,4);	//1~3
		SetAnimationStatus(rand);
		if (IsChangeNow)
		{
			PlayerModelAnimator.Play("fei0" + rand);
		}
	}

	public void ToRandomOtherFlyPos(bool IsChangeNow = true)
	{
		// Same shift as ToRandomOtherModel, based on the current STATUS. At status 2, a roll of 1
		// stays 1 and a roll of 2 becomes 3.
		int rand = UnityEngine.Random.Range(1,3);				//1~2
		if (rand >= GetAnimationStatus() )
		{
			rand++;
		}
		SetAnimationStatus(rand);
		if (IsChangeNow)
		{
			PlayerModelAnimator.Play("fei0" + rand);
		}
	}
	
	Vector3 GetRandomPointFromPoint(Vector3 beginPoint, float distance)
	{
		// Gives a point at the given distance from beginPoint in a uniformly random direction.
		Quaternion rotation = UnityEngine.Random.rotation;
		return rotation * Vector3.forward * distance + beginPoint;
	}

	public void PlayerCalcProps()
	{
		PlayerInfo.CharProp.ClearWork();
		PlayerInterface.SetLevelProp();
		PlayerInterface.SetPetCharProp();
		PlayerInterface.SetBuffProp();
	}

	public void PlayerInit()
	{	//在UIManage<Start>调用
		// Stat recalculation comes first, then body state, position and scale are reset.
		PlayerCalcProps();
		IsRagDoll = false;		// 释放尸体
		buffctrl.ClearBuff(false);	// 清了所有Buff
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = InitPos;
		transform.rotation = new Quaternion();
		// Setting the target first and then applying it directly skips the gradual lerp in Update.
		PlayerScale = 1f;		// 大小的转变变为立即读取
		SetPlayerScale(1.0f);	// 大小恢复为1
		PreCorpseGoForUse(false);
		InNavigate = false;		// 不进入导航
		UseMagnet = false;		// 开始时玩家不开启磁石
		IsInvincible = false;	// 开始时玩家不无敌
	}

	public void GameStart()
	{
		PlayerCalcProps();
		PlayerInfo.ReSet();
		PlayerInfo.IsStart = true;		// 启动引擎
		// Only the yaw (in degrees) is kept.
		transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);	// 重置Player旋转
		// Only the yaw is kept, and the starting speed is InitialVelocity aimed at the next ring's
		// position.
		rigidbody.velocity = InitialVelocity * (QuanManage.GetNextTrans().position - transform.position).normalized;		// 朝下一个圈子飞
		buffctrl.OnStart();	// 公布游戏开始
		PreCorpseGoForUse(false);
	}
	
	public void GameRevive()
	{
		// Order matters: reset, then pose and state flags, then zero the motion before warping and
		// launching.
		PlayerInit();
		ToRandomFlyPos(true);
		PlayerInfo.IsStart = true;		// 启动引擎
		PlayerInfo.IsDie = false;		// 复活了
		StopIt();			// 停止运转
		WarpToNextQuan();	// 跳到圈子旁
		// Flies at the next ring's RollSpeed toward the ring after it, the direction
		// WarpToNextQuan already faces.
		FlyToPoint( QuanManage.GetNextQuan().RollSpeed, QuanManage.GetNextQuan().NextQuan.transform.position);	// 朝再下一个圈子飞
		buffctrl.AddBuff((int)Buff.BuffID.重生);
		PreCorpseGoForUse(false);
		zuanquancam.镜头复位();
	}
	
	// 计算玩家阻力重力
	void UpdateSpeed()
	{	//每秒退damping米/秒 ; 每秒退Gravity米/秒
		// Speed loss scales with the frame time. Example: Damping 2 at 0.02 s removes 0.04 from
		// the speed. Gravity only affects Y and only after the game has started.
		float o_damping = Damping * Time.deltaTime;
		float o_gravity = Gravity * Time.deltaTime;
		if (PlayerInfo.IsStart)
		{
			rigidbody.velocity -= new Vector3(0,o_gravity,0);
		}
		float 取正数 = rigidbody.velocity.magnitude;
		// Damping shortens the velocity without changing its direction and clamps at zero instead
		// of reversing it.
		取正数 = rigidbody.velocity.magnitude < o_damping ? 0 : 取正数 - o_damping;
		rigidbody.velocity = rigidbody.velocity.normalized * 取正数;
	}

	public void StopIt()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	public void WarpToNextQuan()
	{	// 把Player传送到下一个圈圈旁，一个15M半径的球上的一个点
		// Puts the player 15 units past the next ring, on the line toward the ring after it.
		// Example: rings at (0,0,0) and (0,0,100) give (0,0,15), facing +Z.
		transform.position = QuanManage.GetNextTrans().position + (QuanManage.GetNextQuan().NextQuan.transform.position - QuanManage.GetNextTrans().position).normalized * 15;
		transform.rotation = Quaternion.LookRotation((QuanManage.GetNextQuan().NextQuan.transform.position - transform.position).normalized);
	}
	
	void UpdateDirection()
	{
		if (PlayerInfo.IsNormal)
		{
			if (rigidbody.velocity.magnitude > 1)	// 速度小时，玩家还不允许操作
			{	// 玩家乱晃，大概一次30度
				// Steering needs at least one roll this run and is off during navigation.
				if (hinput != 0 && !InNavigate && PlayerInfo.Runtime.FlyRollCount > 0)
				{
					Vector3 vect = rigidbody.velocity;
					Vector3 u = Quaternion.LookRotation(vect.normalized).eulerAngles;
					// Adds hinput × deltaTime degrees to the velocity's yaw and keeps the speed.
					// Example: 90°/s at 0.02 s turns 1.8°.
					u += new Vector3(0, hinput * Time.deltaTime,0);
					rigidbody.velocity = Quaternion.Euler(u) * Vector3.forward * vect.magnitude;
				}
				
				// The yaw of the rotation from last step's forward to the current forward is the
				// amount turned this step.
				Vector3 angel_last  = Quaternion.FromToRotation(lastFrameVelocity.normalized,transform.rotation * (Vector3.forward)).eulerAngles;  // 上一帧的旋转欧拉角
				Vector3 angel_now   = transform.rotation.eulerAngles; // 当前的旋转欧拉角
				// Dividing by −deltaTime gives a turn rate in degrees per second with the sign
				// reversed. Example: a yaw change read as 1° in 0.02 s gives −50, halved to −25.
				float angel_diff    = JFTools.GetGoodAngel_180(angel_last.y) / -Time.deltaTime;  // 旋转差欧拉角
				angel_diff /= 2; // 减半
				angel_diff  = Mathf.Min( Mathf.Abs(angel_diff) , 30) * (angel_diff >= 0 ? 1 : -1);
				// The roll eases toward the target at 5 × deltaTime per step, so it banks into
				// turns and levels out when flying straight.
				angel_now.z = Mathf.Lerp( JFTools.GetGoodAngel_180(angel_now.z), angel_diff , 5 * Time.deltaTime);
				transform.rotation = Quaternion.Euler(angel_now);
			}
		}
	}

	void FixedUpdate()
	{
		if (PlayerInfo.IsNormal || PlayerInfo.IsDieFly)
		{
			// The assignment inside the expression also stores this step's distance in
			// FlyDistanceThisUpdate.
			PlayerInfo.Runtime.FlyDistance += ( PlayerInfo.Runtime.FlyDistanceThisUpdate = rigidbody.velocity.magnitude * Time.deltaTime );
		}
		
		buffctrl.BuffUpdate();	// 这句必须放在目标finalUpdate()的前面
		
		// These flags are read after BuffUpdate so they match the buffs' state for this step.
		IsInvincible = buffctrl.ShouldBeInvincible;
		InNavigate = buffctrl.ShouldBeInNavigate;
		UseMagnet = buffctrl.ShouldBeUseMagnet;
		
		// During navigation the velocity set by FlyToPoint is left alone, with no gravity or
		// damping.
		if (!InNavigate)
		{
			UpdateSpeed(); 		// 获取玩家阻力重力
		}
		UpdateDirection();  	// 玩家乱晃
		// 速度同步
		if (IsRagDoll)
		{	
			// The corpse's root bone follows the hidden player body's velocity.
			Rigidbody child = CorpseGo.transform.FindChild("Bip001").rigidbody;
			child.velocity = rigidbody.velocity;
			child.angularVelocity = rigidbody.angularVelocity;
		}
		
		// Height is not checked during the first 50 units of flight.
		if (PlayerInfo.Runtime.FlyDistance > 50)
		{
			if (transform.position.y < DieHeight)
			{
				Die(true);
			}
		}

		lastFrameVelocity = transform.rotation * Vector3.forward;
	}
	
	IEnumerator DieIEnumerator(bool IsDown)
	{
		// Restores scale 1 before the corpse is made, because the corpse copies the model's scale.
		// Lerp clamps at 1 once process reaches 1 (about 1/3 s), so the loop ends.
		float startscale = PlayerModel.transform.localScale.x;
		float process = 0;
		// 强制恢复大小为1	
		while ( PlayerModel.transform.localScale.x != 1)
		{
			process += Time.deltaTime * 3;
			float setto = Mathf.Lerp(startscale,1,process);
			PlayerScale = setto;
			SetPlayerScale(setto);
			yield return 1;
		}
		if (IsDown)
		{
			// A height death pushes the Head child downward with an impulse.
			rigidbody.AddForceAtPosition(30 * Vector3.down , transform.FindChild("Head").position , ForceMode.Impulse);
			PCC.OnHeightDie();
		}
		IsRagDoll = true;					// 出了尸体
		PlayerInfo.IsDie = true;			// 死亡了
		yield return new WaitForSeconds(2);
		// If OnDie returns false, the coroutine stops here: the game-over UI is not shown and
		// WaitToDie stays set.
		if (!buffctrl.OnDie()) { yield break; }
		if (UIManage.Instance)
		{
			UIManage.Instance.GameDie();
		}
		if (EditUIManage.Instance)
		{
			EditUIManage.Instance.UIGameDie();
		}
		WaitToDie = false;
	}

	public void Die(bool IsDown)
	{	//绑定在trigger<Tag=Triger_Die><Die()>
		// Repeated calls while dead or while a death is pending do nothing, so only one death
		// coroutine runs.
		if (PlayerInfo.IsDie)
		{
			return;
		}
		if (WaitToDie)
		{
			return;
		}
		WaitToDie = true;
		// Hides the pause button as soon as the death starts.
		UIManage.Instance.UIGame.暂停按钮.gameObject.SetActive(false);
		StartCoroutine(DieIEnumerator(IsDown));
	}
	
	public void Kill(bool IsDown)
	{
		Die(IsDown);
	}

	public void FlyToPoint(float speed , Vector3 point)
	{
		Vector3 vect = (point - transform.position).normalized;
		rigidbody.velocity = vect * speed;
	}
	
	public bool OnRoll(Roll roll)
	{
		// During navigation the player turns toward the next ring at the same speed and returns
		// false. Otherwise there is a 1-in-50 chance (Range(0,50) gives 0–49) of a new fly pose,
		// and it returns true.
		buffctrl.OnRoll(roll);
		if (InNavigate)
		{
			// 目标转向
			FlyToPoint(rigidbody.velocity.magnitude, QuanManage.GetNextTrans().position);
			return false;
		}
		else if (UnityEngine.Random.Range(0,50) == 0)
		{
			// 改变动画
			ToRandomOtherFlyPos(true);					// 修改动画
		}
		return true;
	}

	public bool IsInvincible
	{
		get
		{
			return m_IsInvincible;
		}
		set
		{
			if (m_IsInvincible == value)
			{
				return;
			}
			m_IsInvincible = value;
			// The collision object is off exactly while the player is invincible.
			GoCollision.SetActive(!m_IsInvincible);
		}
	}
	
	public bool InNavigate
	{
		get
		{
			return m_InNavigate;
		}
		set
		{
			if (m_InNavigate == value)
			{
				return;
			}
			m_InNavigate = value;
			UIManage.Instance.IsDaohang(m_InNavigate);
			if (m_InNavigate)
			{	// 进入导航状态
				// 目标转向
				Quan nextq = NavigateQ;
				// Walks the ring chain from NavigateQ to the first usable ring. If none is found,
				// it falls back to QuanManage's next ring.
				while ( nextq != null )
				{
					if (nextq.IsUsable)
					{
						break;
					}
					nextq = nextq.NextQuan;
				}
				Transform target = nextq ? nextq.transform : QuanManage.GetNextTrans();
				
				// NavigateQ is cleared so each target is used for one navigation only.
				NavigateQ = null;
				SetAnimationStatus( 4 );
			    FlyToPoint(NavigateSpeed, target.position);
			}else{
				// 随机动画
				ToRandomFlyPos(false);	// 修改动画
			}
		}
	}
	
	// 设置玩家玩家模型大小
	public void SetPlayerScale(float f_setto)
	{
		// Scales the model and all three collision objects together.
		Vector3 setto = new Vector3(f_setto,f_setto,f_setto);
		PlayerModel.transform.localScale = setto;
		// 碰撞区随父体同步，将不会使用
		GoCollision.transform.localScale = setto;
		GoCollisionGift.transform.localScale = setto;
		GoCollisionChecker.transform.localScale = setto;
		// The model's vertical offset scales with its size. Example: an offset of 0.5 at scale 2
		// gives 1.0.
		PlayerModel.transform.localPosition = new Vector3(0,modelyoffsetdef[ModelID] * setto.x,0);
	}

	public float PlayerScale
	{
		get
		{
			return m_PlayerScale;
		}
		set
		{
			if (m_PlayerScale == value)
			{
				return;
			}
			// Restarting the lerp time makes Update begin a new gradual change toward the value.
			m_PlayerScaleTimeSpand = 0;
			m_PlayerScale = value;
		}
	}
	
	public Vector3 CenterOffset
	{
		get
		{
			// Renderer.bounds is in world space, so this is a world position and not an offset.
			return SMR.bounds.center;
		}
	}

	public int ModelID
	{
		get
		{
			return m_ModelID;
		}
		set
		{
			if (m_ModelID == value)
			{
				return;
			}
			// Index 0 is never accepted, nor an index past the list or an empty slot. A rejected
			// value leaves everything as it was.
			if (value <= 0 || value >= ModelList.Length || ModelList[value] == null)
			{
				return;
			}
			m_ModelID = value;
			
			// m_ModelID is set before this so the spare corpse is rebuilt from the new model's
			// ragdoll.
			PreCorpseGoForUse(true);
			skillctrl.ReSet(m_ModelID);
			PlayerModel = null;
			PlayerModelAnimator = null;
			SMR = null;
			for (int i = 0; i < ModelList.Length; i++)
			{
				if (ModelList[i] == null) continue;

				if (i == m_ModelID)
				{
					ModelList[i].SetActive(true);
					PlayerModel = ModelList[i];
					PlayerModel.transform.position = transform.position + new Vector3(0,-0.3f,0);
					PlayerModel.transform.localPosition = new Vector3(0,modelyoffsetdef[i],0);
					PlayerModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
				else
				{
					ModelList[i].SetActive(false);
				}
			}
			// 改变动画器
			if (PlayerModel != null)
			{
				PlayerModelAnimator = PlayerModel.transform.GetComponent<Animator>();
				// The new model must have a child named "pangbian" with a SkinnedMeshRenderer; it
				// goes on layer 11 and is reset to white.
				SMR = PlayerModel.transform.FindChild("pangbian").GetComponent<SkinnedMeshRenderer>();
				SMR.gameObject.layer = 11;
				SMR.sharedMaterial.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Adds the star point.
	/// </summary>
	/// <param name="nadd">Nadd.</param>
	public void AddStarPoint( float nadd)
	{
		PlayerInfo.Runtime.StarCount += nadd;
	}
	
	public bool IsRagDoll
	{
		get
		{
			return m_IsRagDoll;
		}
		set
		{
			if (m_IsRagDoll == value)
			{
				return;
			}
			m_IsRagDoll = value;
			// Any change in either direction removes the current corpse first.
			if (CorpseGo != null)
			{	// 清理掉玩家尸体
				GameObject.Destroy(CorpseGo);
			}

			// The camera script is off while the corpse is shown.
			zuanquancam.enabled = !value;
			if (m_IsRagDoll)
			{
				ModelList[ModelID].SetActive(false);
				// The pre-built corpse is used once; PreCorpseGoForUse builds a new one on the
				// next reset.
				if (CorpseGoForUse != null)
				{
					CorpseGo = CorpseGoForUse;
					CorpseGoForUse = null;
				}
				else
				{
					CorpseGo = (GameObject) GameObject.Instantiate(RagDollList[ModelID]);
				}
				CorpseGo.SetActive(true);
				CorpseGo.transform.position = PlayerModel.transform.position;
				CorpseGo.transform.rotation = PlayerModel.transform.rotation;
				CorpseGo.transform.localScale = PlayerModel.transform.localScale;
				// The corpse starts with the player's velocity and angular velocity, then
				// FixedUpdate keeps copying them.
				Rigidbody child = CorpseGo.transform.FindChild("Bip001").rigidbody;
				child.velocity = rigidbody.velocity;
				child.angularVelocity = rigidbody.angularVelocity;
			}
			else
			{
				// Clears the reference to the corpse destroyed above, then shows the model again.
				CorpseGo = null;
				ModelList[ModelID].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Keeps exactly one spare corpse. With force it replaces any existing one; without force it
	/// only fills an empty slot.
	/// </summary>
	private void PreCorpseGoForUse(bool force)
	{
		if (force)
		{
			if (CorpseGoForUse)
			{
				GameObject.Destroy(CorpseGoForUse);
			}
			CorpseGoForUse = null;
		}
		if (CorpseGoForUse == null)
		{
			CorpseGoForUse = (GameObject) GameObject.Instantiate(RagDollList[ModelID]);
			CorpseGoForUse.SetActive(false);
		}
	}

	/// <param name="buffid">Buffid.</param>
	/// <param name="isBuffBegin">If set to <c>true</c> the buff begins.</param>
	public void OnChange(int buffid,bool isBuffBegin)
	{
		// Only the two size buffs react here; their start and end change the camera. Other IDs are
		// ignored.
		switch ((Buff.BuffID)buffid)
		{
		case Buff.BuffID.变小:
			if (isBuffBegin)
			{	// 自变小
				zuanquancam.变小();
			}
			else
			{	// 自恢复
				zuanquancam.复原();
			}
			break;
		case Buff.BuffID.变大:
			if (isBuffBegin)
			{	// 自变大
				zuanquancam.变大();
			}
			else
			{	// 自恢复
				zuanquancam.复原();
			}
			break;
		}
	}
	
	public void OnGameEnd()
	{	// 结束花火
		// Stops the new-record check and clears any warning colour left on the shared material.
		IsShowedNewReg = false;
		SMR.sharedMaterial.color = Color.white;
	}
	
	/// <summary>
	/// Starts true so the new-record check in Update can fire once per run.
	/// </summary>
	bool IsShowedNewReg = true;	//已经出现新纪录了
	public void ShowFireworks()
	{	// 出现烟花
		zuanquancam.pkCam.transform.FindChild("yanhua_xuanze").gameObject.SetActive(true);
	}
}

#region 标记类
/// <summary>
/// Boolean flags numbered from 1, packed eight per byte, serializable with its byte array. The
/// parameterless constructor gives zero flags and an empty array; Resize grows it.
/// </summary>
[System.Serializable]
public class PlayerFlags
{
	public byte[] data;
	public int m_MaxFlag = 1024;
	public int MaxFlag
	{
		get
		{
			return m_MaxFlag;
		}
	}
	public PlayerFlags()
	{
		int BitInOneByte = 8;
		m_MaxFlag = 0;
		data = new byte[m_MaxFlag / BitInOneByte];
	}
	public PlayerFlags(int flagCount)
	{	// 默认开辟1024个标记，需要再加
		int BitInOneByte = 8;
		if (flagCount % BitInOneByte != 0)
		{	// 取为BitInOneByte的倍数
			// Rounds up to a multiple of 8. Example: 10 becomes 10 − 2 + 8 = 16, which is 2 bytes.
			flagCount = flagCount - flagCount % BitInOneByte + BitInOneByte;
		}
		m_MaxFlag = flagCount;
		data = new byte[m_MaxFlag / BitInOneByte];
	}
	
	public void Resize(int flagCount)
	{	// 再加标记
		if (data == null)
		{
			data = new byte[ 0 ];
		}
		int BitInOneByte = 8;
		if (flagCount % BitInOneByte != 0)
		{	// 取为BitInOneByte的倍数
			flagCount = flagCount - flagCount % BitInOneByte + BitInOneByte;
		}
		// The same size is a no-op and a smaller one throws. A larger size copies the old bytes
		// and leaves the new ones at zero.
		if (flagCount / BitInOneByte == data.Length)
			return;
		if (flagCount / BitInOneByte < data.Length)
		{
			throw new Exception("新大不可小于老大小，否则将丢失数据。");
		}
		// ok,flagCount / BitInOneByte > data.Length
		m_MaxFlag = flagCount;
		byte[] newD = new byte[flagCount / BitInOneByte];
		Array.Copy(data, newD, data.Length);
		data	 = newD;
	}
	
	public bool GetFlag(int flag)
	{	// 从1开始
		-- flag;
		if (flag < 0 || flag >= m_MaxFlag) throw new Exception("FLG范围有误：" + (flag + 1));
		// Flag n is bit (n−1)%8 of byte (n−1)/8. Example: flag 10 is byte 1, mask 2.
		if ((data[flag / 8] & ( 1<< (flag % 8) )) == 0)
			return false;
		else
			return true;
	}
	
	public void SetFlag(int flag , bool setto)
	{	// 从1开始
		-- flag;
		if (flag < 0 || flag >= m_MaxFlag) throw new Exception("FLG范围有误：" + (flag + 1));
		// Setting ORs the bit in and clearing ANDs with its inverse, so the other seven bits stay
		// as they were.
		if (setto) data[flag / 8]  |=  (byte)(1 << (flag % 8));
		else	   data[flag / 8]  &=  (byte)~(1 << (flag % 8));
	}
	
	public void ClearFlag()
	{
		for (int i = 0; i < data.Length; i++)
		{
			data[i] = 0;
		}
	}
	
	public bool this[int flag]
	{
		get
		{
			return GetFlag(flag);
		}
		set
		{
			SetFlag(flag,value);
		}
	}
}
#endregion

/// <summary>
/// Player buy good S.
/// </summary>
[System.Serializable]
public class PlayerBuyGoodST
{
	/// <summary>
	/// One purchase-list entry: the good's index in GoodList.SellGoodList and how many are held.
	/// </summary>
	public int index;
	public int count;
	public PlayerBuyGoodST(){}
}

/// <summary>
/// A saved pet. The guid tells apart pets with the same petid; lastAddGift is a time in seconds
/// from JFTools.GetNowSecLong.
/// </summary>
[System.Serializable]
public class PetSaveStruct
{
	public int petid;
	public bool isNew;
	public Guid guid = Guid.NewGuid();
	/// <summary>
	/// A new pet's gift countdown starts at creation.
	/// </summary>
	public long lastAddGift = JFTools.GetNowSecLong();
	
	public PetSaveStruct(){}
	public PetSaveStruct(int _id) { petid = _id; }
	
	public bool isInUse
	{
		get
		{
			// A pet is in use when its guid matches the chosen pet's guid.
			if (PlayerInfo.Prop.PetChoice == null) { return false; }
			return guid == PlayerInfo.Prop.PetChoice.guid;
		}
	}
	
	private PetConfigStruct _petConfig;
	private bool _petConfigFinded = false;
	public PetConfigStruct petConfig
	{
		get
		{
			// Returns null when PetConfigList has no entry for petid.
			if ( !_petConfigFinded && !PetConfig.PetConfigList.TryGetValue(petid, out _petConfig) )
			{
				_petConfig = null;
			}
			return _petConfig;
		}
	}

	public bool GetTimeToGetGift(ref DateTime rel)
	{	// 获取到取宠物奖励的剩余时间
		if (petConfig == null || petConfig.AddTime <= 0)
		{
			return false;
		}
		
		// Remaining = last gift + AddTime − now, clamped at 0. Example: 1000 + 600 − 1300 = 300
		// seconds.
		long difftime = lastAddGift + petConfig.AddTime - JFTools.GetNowSecLong();
		difftime = Math.Max(0 , difftime);
		rel = JFTools.LongSecToDateTime(difftime);
		return true;
	}
	
	public bool AddGift()
	{	// 领取宠物带来的奖励
		// Gives nothing while time remains. Gold, jewels and an item are each granted only when
		// their config value is positive.
		long difftime = lastAddGift + petConfig.AddTime - JFTools.GetNowSecLong();
		if (difftime > 0)
		{
			return false;	// 领取宠物物资没有倒计时为0
		}
		if (petConfig.AddGold > 0) { PlayerInterface.AddGold(petConfig.AddGold , MoneyGetByWay.pet); }
		if (petConfig.AddJewel > 0) { PlayerInterface.AddJewel(petConfig.AddJewel , MoneyGetByWay.pet); }
		if (petConfig.AddItem > 0) { PlayerInterface.AddBuyGood(petConfig.AddItem , 1); }
		else { Debug.LogError("Pet Has No Gift!! ");}
		// Restarts the countdown from now and saves immediately.
		lastAddGift = JFTools.GetNowSecLong();
		PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);
		return true;
	}
}
