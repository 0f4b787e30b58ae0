/*
 * Connects the UI, Lua scripts and the player state held in PlayerInfo: it settles a finished run,
 * moves gold, jewels, stamina and points, sells shop goods, unlocks and levels characters, handles
 * paid revives and manages the pet collection. Many values come from Lua by calling a global
 * function and then reading the globals it set, so each read must come after its call. Most
 * changes are written through PlayerSave as soon as they happen, and every point change also sends
 * a ranking update. OnGameEnd must run before the result-screen getters, which only read the
 * Runtime values it fills in.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class PlayerInterface
{
	/// <summary>
	/// Matcher passed to SelviNix.KVPairListInc so it can find the list entry whose Key equals the
	/// id being counted (character, pet or goods index).
	/// </summary>
	static SelviNix.EqualsEvent<SelviNix.KVPair<int, int>, int> _pairIntIntEvent = delegate(SelviNix.KVPair<int, int> kv, int key)
		{
			return (kv.Key == key);
		};

	/// <summary>
	/// Settles a run in a fixed order: Lua scoring first, then records, rounding, bonuses, gold,
	/// new-record check, quests and achievements, and finally statistics and ranking. Steps later
	/// in the method depend on values that earlier steps set.
	/// </summary>
	public static void OnGameEnd()
	{
		PlayerInfo.Player.OnGameEnd();
		PlayerInfo.Player.PlayerCalcProps();
		// Lua gets the raw, unrounded distance and star count, and then sets the globals that are
		// read back on the next two lines.
		LuaSystem.GlobalPCall("游戏结算", new object[] {
			PlayerInfo.Runtime.FlyDistance,PlayerInfo.Runtime.StarCount});

		PlayerInfo.Runtime.FlyPoint = (float)LuaSystem.ToGlobalObject("表现分", typeof(float));
		PlayerInfo.Runtime.AddedGoldNumber = (float)LuaSystem.ToGlobalObject("增加金币", typeof(float));

		// The best distance is compared and stored before rounding, so it keeps the fractional
		// value.
		if (PlayerInfo.Prop.HeightistFlyDistance < PlayerInfo.Runtime.FlyDistance)
		{
			PlayerInfo.Prop.HeightistFlyDistance = PlayerInfo.Runtime.FlyDistance;
		}

		PlayerInfo.Runtime.FlyDistance = Mathf.Round(PlayerInfo.Runtime.FlyDistance);
		PlayerInfo.Runtime.StarCount = Mathf.Round(PlayerInfo.Runtime.StarCount);

		// The character bonus is applied after Lua scoring and rounded last. For example, 1234.4
		// points with TotalPointUp 0.1 gives 1357.84, which rounds to 1358.
		PlayerInfo.Runtime.FlyPoint *= (1 + PlayerInfo.CharProp.TotalPointUp);
		PlayerInfo.Runtime.FlyPoint = Mathf.Round(PlayerInfo.Runtime.FlyPoint);

		// Same pattern for gold: 99.6 with AddGoldUp 0.5 gives 149.4, which rounds to 149. AddGold
		// ignores a result of zero or less.
		PlayerInfo.Runtime.AddedGoldNumber *= (1 + PlayerInfo.CharProp.AddGoldUp);
		PlayerInfo.Runtime.AddedGoldNumber = Mathf.Round(PlayerInfo.Runtime.AddedGoldNumber);
		AddGold(PlayerInfo.Runtime.AddedGoldNumber, MoneyGetByWay.game);

		// The previous best is kept before it can be overwritten, so Get最高分 can still report it on
		// the result screen.
		PlayerInfo.Runtime.OldHeightistFlyPoint = PlayerInfo.Prop.HeightistFlyPoint;

		if (PlayerInfo.Runtime.FlyPoint > PlayerInfo.Prop.HeightistFlyPoint)
		{
			PlayerInfo.Prop.HeightistFlyPoint = PlayerInfo.Runtime.FlyPoint;
			PlayerInfo.Runtime.IsNewRecord = true;
			// AddJiFen saves points and pushes a ranking update on its own.
			AddJiFen(5);
		}
		else
		{
			PlayerInfo.Runtime.IsNewRecord = false;
		}

		QuestMain.OnGameEnd();
		AchievementMain.OnGameEnd();

		QuestMain.AddEventAch(Achievement_AchType.飞行游戏最多次数, 1);

		// 加入统计
		{
			// Running mean, computed before the count is incremented. With an average of 100 over
			// 3 games and a new distance of 200, it becomes (300 + 200) / 4 = 125.
			PlayerInfo.OtherInfo.FlyDistance_adv = (PlayerInfo.OtherInfo.FlyDistance_adv * PlayerInfo.OtherInfo.TotalGameCount + PlayerInfo.Runtime.FlyDistance) / (PlayerInfo.OtherInfo.TotalGameCount + 1);
			PlayerInfo.OtherInfo.TotalGameCount++;

			// Only the first three runs ever get their distances recorded separately.
			if (PlayerInfo.OtherInfo.TotalGameCount == 1)
			{
				PlayerInfo.OtherInfo.FlyDistance_1st = PlayerInfo.Runtime.FlyDistance;
			}
			else if (PlayerInfo.OtherInfo.TotalGameCount == 2)
			{
				PlayerInfo.OtherInfo.FlyDistance_2nd = PlayerInfo.Runtime.FlyDistance;
			}
			else if (PlayerInfo.OtherInfo.TotalGameCount == 3)
			{
				PlayerInfo.OtherInfo.FlyDistance_3th = PlayerInfo.Runtime.FlyDistance;
			}

			SelviNix.KVPairListInc(ref PlayerInfo.OtherInfo.CharaUseCount, PlayerInfo.Prop.ModelChoice, _pairIntIntEvent, 1);

			// No pet is chosen, so no pet use is counted.
			if (PlayerInfo.Prop.PetChoice != null)
			{
				SelviNix.KVPairListInc(ref PlayerInfo.OtherInfo.PetUseCount, PlayerInfo.Prop.PetChoice.petid, _pairIntIntEvent, 1);
			}

			// One batched request: set distance and points for the current model, then get both
			// lists. Entries are separated by '|' and fields by ','.
			PlayerSave.UpdateRankingList(
				  "SETDIS:" + PlayerInfo.Runtime.FlyDistance + "," + PlayerInfo.Prop.ModelChoice
				+ "|SETPTS:" + PlayerInfo.Runtime.FlyPoint + "," + PlayerInfo.Prop.ModelChoice
				+ "|GETDIS"
				+ "|GETPTS"
				+ "|"
				);
		}
	}
	
	public static bool is新纪录()
	{
		return PlayerInfo.Runtime.IsNewRecord;
	}

	/// <summary>
	/// Shows the best score including this run even though OnGameEnd has already updated Prop; it
	/// relies on OldHeightistFlyPoint being set there.
	/// </summary>
	public static float Get最高分()
	{
		return Mathf.Max(PlayerInfo.Runtime.OldHeightistFlyPoint, PlayerInfo.Runtime.FlyPoint);
	}

	public static float Get总分()
	{
		return PlayerInfo.Runtime.FlyPoint;
	}

	public static float Get金币()
	{
		return PlayerInfo.Runtime.AddedGoldNumber;
	}

	public static float Get操作分()
	{
		return PlayerInfo.Runtime.StarCount;
	}

	public static float Get距离()
	{
		return PlayerInfo.Runtime.FlyDistance;
	}

#region 游戏结算人物动画
	/// <summary>
	/// Prepares the player model for the result screen: shows it, switches the animator to the
	/// Result state and resets scale to 1, so any in-game scaling does not carry over.
	/// </summary>
	public static GameObject getModel()
	{
		GameObject model = PlayerInfo.Player.PlayerModelAnimator.gameObject;
		model.SetActive(true);
		PlayerInfo.Player.SetAnimationStatus(AnimatorControl.AnimationStatus.Result);

		PlayerInfo.Player.PlayerScale = 1;
		model.transform.localScale = Vector3.one;
		model.transform.FindChild("pangbian").gameObject.layer = 5;

		return model;
	}

	/// <summary>
	/// Returns null when there is no main pet. Otherwise it shows the pet, puts it in the
	/// ResultWalk animation and turns off its PetFollow component while it is displayed.
	/// </summary>
	public static GameObject getMainPet()
	{
		GameObject ret = PlayerInfo.Player.petctrl.MainPet;
		if (!ret)
		{
			return null;
		}
		ret.SetActive(true);
		ret.GetComponent<Animator>().SetInteger("STATUS", (int)PetAnimEnums.ResultWalk);
		ret.GetComponent<PetFollow>().enabled = false;

		return ret;
	}
#endregion

#region 金币
	public static double GetGold()
	{
		return PlayerInfo.Prop.Gold;
	}

	/// <summary>
	/// Every gold change is saved at once through SaveMoney.
	/// </summary>
	static void SetGold(double setto)
	{
		PlayerInfo.Prop.Gold = setto;
		PlayerSave.SaveMoney();
	}

	/// <summary>
	/// Amounts of zero or less are ignored. Only additions are counted per source in GetGoldFrom
	/// and in TotalGetGold; spending does not change those totals.
	/// </summary>
	public static void AddGold(double nAdd, MoneyGetByWay way)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetGold(GetGold() + nAdd);
		PlayerInfo.OtherInfo.GetGoldFrom[(int)way] += nAdd;
		PlayerInfo.OtherInfo.TotalGetGold += nAdd;
	}

	/// <summary>
	/// No lower bound is checked here. Callers such as BuyItem_Real and LevelUp check the balance
	/// before they subtract.
	/// </summary>
	public static void SubGold(double nAdd)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetGold(GetGold() - nAdd);
	}

#endregion


#region 钻石
	public static double GetJewel()
	{
		return PlayerInfo.Prop.Jewel;
	}

	static void SetJewel(double setto)
	{
		PlayerInfo.Prop.Jewel = setto;
		PlayerSave.SaveMoney();
	}

	/// <summary>
	/// Mirrors AddGold for jewels, with per-source and total counters.
	/// </summary>
	public static void AddJewel(double nAdd, MoneyGetByWay way)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetJewel(GetJewel() + nAdd);
		PlayerInfo.OtherInfo.GetJewelFrom[(int)way] += nAdd;
		PlayerInfo.OtherInfo.TotalGetJewel += nAdd;
	}

	public static void SubJewel(double nAdd)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetJewel(GetJewel() - nAdd);
	}
#endregion

#region 体力
	public static int GetVIT()
	{
		return PlayerInfo.Prop.VIT;
	}

	/// <summary>
	/// Stamina is saved through the same SaveMoney call as the currencies.
	/// </summary>
	static void SetVIT(int setto)
	{
		PlayerInfo.Prop.VIT = setto;
		PlayerSave.SaveMoney();
	}

	public static void AddVIT(int nAdd)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetVIT(GetVIT() + nAdd);
	}

	public static void SubVIT(int nAdd)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetVIT(GetVIT() - nAdd);
	}
#endregion
#region 积分
	public static int GetJiFen()
	{
		return PlayerInfo.Prop.JiFen;
	}

	/// <summary>
	/// Each points change is saved and then sent as a ranking request "SETJF:points,model|GETJF",
	/// so every AddJiFen or SubJiFen causes one ranking update.
	/// </summary>
	static void SetJiFen(int setto)
	{
		PlayerInfo.Prop.JiFen = setto;

		PlayerSave.SaveMoney();

		PlayerSave.UpdateRankingList("SETJF:"
			+ PlayerInfo.Prop.JiFen
			+ ","
			+ PlayerInfo.Prop.ModelChoice
			+   "|GETJF");
	}

	public static void AddJiFen(int nAdd)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetJiFen(GetJiFen() + nAdd);
	}

	public static void SubJiFen(int nAdd)
	{
		if (nAdd <= 0)
		{
			return;
		}

		SetJiFen(GetJiFen() - nAdd);
	}
#endregion
#region 商品
	/// <summary>
	/// Adds to an existing entry when one exists. Otherwise it appends a new entry and raises
	/// GoodsTuijian.isUpdata, which is raised only when an entry is added. This method does not
	/// save; BuyItem_Real saves everything after a purchase.
	/// </summary>
	public static void AddBuyGood(int index, int count)
	{
		for (int i = 0; i < PlayerInfo.Prop.buyGoodList.Count; ++i)
		{
			if (PlayerInfo.Prop.buyGoodList[i].index == index)
			{
				PlayerInfo.Prop.buyGoodList[i].count += count;

				return;
			}
		}

		PlayerBuyGoodST toAdd = new PlayerBuyGoodST();
		toAdd.index = index;
		toAdd.count = count;
		PlayerInfo.Prop.buyGoodList.Add(toAdd);

		GoodsTuijian.isUpdata = true;
	}

	/// <summary>
	/// Uses up count units of an owned good. It fails without changing anything if the stock is too
	/// low, but the list is saved in every case. On success it counts the use for quests and in
	/// GoodsUseCount. An entry that reaches zero stays in the list.
	/// </summary>
	public static bool DelBuyGood(int index, int count = 1)
	{
		bool breturn = false;
		for (int i = 0; i < PlayerInfo.Prop.buyGoodList.Count; ++i)
		{
			if (PlayerInfo.Prop.buyGoodList[i].index == index)
			{
				if (PlayerInfo.Prop.buyGoodList[i].count < count)
				{
					break;
				}

				PlayerInfo.Prop.buyGoodList[i].count -= count;
				QuestMain.AddEventForType(typeof(Cond_使用道具数), count);
				SelviNix.KVPairListInc(ref PlayerInfo.OtherInfo.GoodsUseCount, index, _pairIntIntEvent, count);
				breturn = true;
			}
		}

		PlayerSave.Save("pp:bg", PlayerInfo.Prop.buyGoodList);

		return breturn;
	}

	/// <summary>
	/// Referencing goods report the stock of the good they point to, followed recursively. An index
	/// not on sale gives 0.
	/// </summary>
	public static int GetBuyGoodCount(int goodsindex)
	{
		GoodList.GoodOne theGood;
		if (!GoodList.SellGoodList.TryGetValue(goodsindex, out theGood))
		{
			return 0;
		}

		if (theGood.type == GoodList.GoodType.GoodReferences)
		{
			return GetBuyGoodCount((int)theGood.args[0]);
		}

		for (int i = 0; i < PlayerInfo.Prop.buyGoodList.Count; ++i)
		{
			if (PlayerInfo.Prop.buyGoodList[i].index == goodsindex)
			{
				return PlayerInfo.Prop.buyGoodList[i].count;
			}
		}

		return 0;
	}

	/// <summary>
	/// The BuyItem and BuyItemRet overloads all funnel into BuyItem_Real. The plain forms pass a
	/// placeholder object for results they discard, and the index forms return false for an index
	/// that is not on sale.
	/// </summary>
	static public bool BuyItem(int goodsindex, params object[] paras)
	{
		GoodList.GoodOne theGood;
		if (!GoodList.SellGoodList.TryGetValue(goodsindex, out theGood))
		{
			return false;
		}

		object objret = new object();
		return BuyItem_Real(theGood, ref objret, paras);
	}

	static public bool BuyItem(GoodList.GoodOne goodsData, params object[] paras)
	{
		object objret = new object();
		return BuyItem_Real(goodsData, ref objret, paras);
	}

	static public bool BuyItemRet(int goodsindex, ref object objret, params object[] paras)
	{
		GoodList.GoodOne theGood;
		if (!GoodList.SellGoodList.TryGetValue(goodsindex, out theGood))
		{
			return false;
		}
		return BuyItem_Real(theGood, ref objret, paras);
	}

	static public bool BuyItemRet(GoodList.GoodOne goodsData, ref object objret, params object[] paras)
	{
		return BuyItem_Real(goodsData, ref objret, paras);
	}

	/// <summary>
	/// Both prices must be affordable before any effect runs. Effects are applied first and payment
	/// is taken afterwards, so a case that returns false takes no money. On success it plays the
	/// coin sound, saves everything and records the purchase.
	/// </summary>
	static public bool BuyItem_Real(GoodList.GoodOne goodsData, ref object objret, object[] paras)
	{
		if (goodsData.priceGold <= GetGold() && goodsData.priceJewel <= GetJewel())
		{
			switch (goodsData.type)
			{
			case GoodList.GoodType.AddBuffAtStart:
			case GoodList.GoodType.AddItemSpawnChance:
				// Buff and spawn-chance goods go into the owned-goods stock that DelBuyGood later
				// draws from.
				AddBuyGood(goodsData.index, 1);
				AddJiFen(5);
				AchievementMain.SetEventAch(Achievement_AchType.购买次数, 1);
				break;

			case GoodList.GoodType.AddCharaceter:
				AllowNewCharacter((int)goodsData.args[0]);
				AddJiFen(50);
				break;

			// args[0] picks the currency (1 gold, 2 jewels, 3 stamina) and args[1] the amount. Any
			// other selector still takes the price.
			case GoodList.GoodType.ChangeMoney:
				if ((int)goodsData.args[0] == 1)
				{
					AddGold((int)goodsData.args[1], MoneyGetByWay.shop);
				}
				else if ((int)goodsData.args[0] == 2)
				{
					AddJewel((int)goodsData.args[1], MoneyGetByWay.shop);
				}
				else if ((int)goodsData.args[0] == 3)
				{
					AddVIT((int)goodsData.args[1]);
				}
				break;

			case GoodList.GoodType.GoodReferences:
				// Returns early with the result of buying the referenced good, so that good's
				// price and effects apply and this entry's own price is never charged.
				return BuyItem((int)goodsData.args[0]);

			// args[0] is the number of pets to roll, followed by pairs of (rank, probability). For
			// each pet, a roll in [0,1] is reduced by each probability until it drops below zero.
			// With pairs ("星", 0.7) and ("月", 0.3), a roll of 0.85 gives 0.15 and then -0.15, so 月
			// is chosen.
			case GoodList.GoodType.AddRankPets:
				{
					
					objret = new List<PetSaveStruct>();
					int nAdd = (int)goodsData.args[0];
					for (int i = 0; i < nAdd; ++i)
					{
						float dofrandom = UnityEngine.Random.Range(0.0f, 1f);
						// 遍历是为了产生随机数的权重
						for (int k = 0; k < goodsData.args.Length / 2; ++k)
						{
							object genrank = goodsData.args[1 + k * 2];
							float prob = (float)goodsData.args[2 + k * 2];

							dofrandom -= prob;
							// If the chosen rank has no configs, the loop goes on to the next
							// pair. If the probabilities never drive the roll below zero, this
							// roll adds no pet.
							if (dofrandom < 0)
							{
								int rank;
								if (genrank.GetType() == typeof(string))
								{
									rank = PetConfig.NameToRank((string)genrank);
								}
								else
								{
									rank = (int)Convert.ChangeType(genrank, typeof(int));
								}

								List<PetConfigStruct> l_config = PetConfig.GetRankConfigList(rank);
								if (l_config.Count > 0)
								{
									PetConfigStruct pcs = l_config[UnityEngine.Random.Range(0, l_config.Count)];
									(objret as List<PetSaveStruct>).Add(AddPet(pcs.id));

									break;
								}
							}
						}
					}

					// Points scale with the number of args. With five args the player gets 25.
					AddJiFen(5 * goodsData.args.Length);
				}
				break;

			// args[0] is a text of the form "from换to" naming the rank to give up and the rank to
			// receive. args[1] is the number of pets the player must offer. Every check runs
			// before anything is changed.
			case GoodList.GoodType.ChangeRankPets:
				{
					ChongItem[] choice = paras as ChongItem[];
					if (choice == null || paras.Length != (int)goodsData.args[1])
					{
						return false;
					}

					string s_cost = (string)goodsData.args[0];
					string[] ary_cost = s_cost.Split(new char[] {'换'});
					if (ary_cost == null)
					{
						return false;
					}

					PetRank petRank;
					if (ary_cost[0] == "星")
					{
						petRank = PetRank.星1;
					}
					else if (ary_cost[0] == "月")
					{
						petRank = PetRank.月1;
					}
					else if (ary_cost[0] == "日")
					{
						petRank = PetRank.日1;
					}
					else
					{
						return false;
					}

					for (int i = 0; i < choice.Length; ++i)
					{
						PetSaveStruct psaveTemp = choice[i].SaveStruct;
						if (psaveTemp == null)
						{
							return false;
						}
						if (psaveTemp.isInUse)
						{
							return false;
						}
						if (psaveTemp.petConfig == null)
						{
							return false;
						}
						// Ranks are compared by tier using integer division by 10, so any rank in
						// the same block of ten as the tier's starting rank is accepted.
						if (psaveTemp.petConfig.rank / 10 != (int)petRank / 10)
						{
							return false;
						}
						if (!PlayerInfo.Prop.petList.ContainsKey(psaveTemp.guid))
						{
							return false;
						}
					}

					PetRank getRank;
					if (ary_cost[1] == "月")
					{
						getRank = PetRank.月1;
					}
					else if (ary_cost[1] == "日")
					{
						getRank = PetRank.日1;
					}
					else if (ary_cost[1] == "神")
					{
						getRank = PetRank.神1;
					}
					else
					{
						return false;
					}

					List<PetConfigStruct> getlist = PetConfig.GetRankConfigList((int)getRank);
					if (getlist.Count < 1)
					{
						return false;
					}

					// The result list holds the new pet first, followed by the pets that were used
					// up. The pets are removed after the new one has been added.
					objret = new List<PetSaveStruct>();
					PetSaveStruct ps_got = AddPet(getlist[UnityEngine.Random.Range(0, getlist.Count)].id);
					(objret as List<PetSaveStruct>).Add(ps_got);
					for (int i = 0; i < choice.Length; ++i)
					{
						PetSaveStruct psaveTemp = choice[i].SaveStruct;
						(objret as List<PetSaveStruct>).Add(psaveTemp);
						DelPetCount(psaveTemp);
					}

					AddJiFen(10);
					++PlayerInfo.OtherInfo.PetMergeTime;
				}
				break;

			default:
				break;
			}

			SubGold(goodsData.priceGold);
			SubJewel(goodsData.priceJewel);

			UITongyong.Instance.SoundQian.Play();

			PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);
			PlayerSave.SaveCharBuyRecord(goodsData);

			return true;
		} // BUY money
		return false;
	}

	/// <summary>
	/// For referencing goods, name, description, icon and prices are copied from the target into
	/// the entry itself. Because entries are objects held in SellGoodList, the copy stays in the
	/// shared list.
	/// </summary>
	public static List<GoodList.GoodOne> GetGoodListByWindow(GoodsPanel.WindowType windowIndex)
	{
		List<GoodList.GoodOne> outretval = new List<GoodList.GoodOne>();
		foreach (var each in GoodList.SellGoodList)
		{
			GoodList.GoodOne theGoodOne = each.Value;

			GoodList.GoodOne got;
			// 引用物修改数据输出
			if ((theGoodOne.type == GoodList.GoodType.GoodReferences) && GoodList.SellGoodList.TryGetValue((int)theGoodOne.args[0], out got))
			{
				theGoodOne.name = got.name;
				theGoodOne.desc = got.desc;
				theGoodOne.icon = got.icon;
				theGoodOne.priceGold = got.priceGold;
				theGoodOne.priceJewel = got.priceJewel;
			}

			if (theGoodOne.windowindex == windowIndex)
			{
				outretval.Add(theGoodOne);
			}
		}
		return outretval;
	}
#endregion
#region 人物升级
	/// <summary>
	/// Lua computes the bonuses for a given level and model into globals, which are read back here.
	/// Each read depends on this call coming first.
	/// </summary>
	public static void SetLevelProp(int modelid, int level, ref CharacterProp CharProp)
	{
		LuaSystem.GlobalPCall("升级属性",
			level,
			modelid);

		CharProp.TotalPointUp = (float)LuaSystem.ToGlobalObject("总分增益", typeof(float));
		CharProp.AddGoldUp = (float)LuaSystem.ToGlobalObject("转化金币增益", typeof(float));
		CharProp.MagnetTimeUp = (float)LuaSystem.ToGlobalObject("磁铁时间增益", typeof(float));
		CharProp.ColorStarUp = (float)LuaSystem.ToGlobalObject("彩星增益", typeof(float));
		CharProp.ZoomTimeUp = (float)LuaSystem.ToGlobalObject("变形时间增益", typeof(float));
		CharProp.RushTimeUp = (float)LuaSystem.ToGlobalObject("冲刺时间增益", typeof(float));
		
		CharProp.MagnetTimeUpMax = (float)LuaSystem.ToGlobalObject("磁铁时间增益最大", typeof(float));
		CharProp.ZoomTimeUpMax = (float)LuaSystem.ToGlobalObject("变形时间增益最大", typeof(float));
		CharProp.RushTimeUpMax = (float)LuaSystem.ToGlobalObject("冲刺时间增益最大", typeof(float));
	}

	public static void SetBuffProp(ref CharacterProp cp)
	{
		PlayerInfo.Player.buffctrl.OnCalcProp(ref cp);
	}

	/// <summary>
	/// Works on a local copy and writes it back, so the result reaches PlayerInfo.CharProp.
	/// SetPetCharProp and SetLevelProp follow the same pattern.
	/// </summary>
	public static void SetBuffProp()
	{
		CharacterProp cp = PlayerInfo.CharProp;
		SetBuffProp(ref cp);
		PlayerInfo.CharProp = cp;
	}

	public static void SetPetCharProp()
	{
		CharacterProp cp = PlayerInfo.CharProp;
		SetPetCharProp(PlayerInfo.Player.petctrl.PetArray, ref cp);
		SetPetProp(PlayerInfo.Player.petctrl.PetArray);
		PlayerInfo.CharProp = cp;
	}

	/// <summary>
	/// Adds each pet's bonuses on top of the values already in CharProp and does not reset them.
	/// Null slots and pets without a config are skipped.
	/// </summary>
	public static void SetPetCharProp(PetSaveStruct[] pets, ref CharacterProp CharProp)
	{
		for (int i = 0; i < pets.Length; ++i)
		{
			if (pets[i] == null)
			{
				continue;
			}
			PetConfigStruct pc = pets[i].petConfig;
			if (pc == null)
			{
				continue;
			}
			CharProp.TotalPointUp += pc.TotalPointUp;
			CharProp.AddGoldUp += pc.AddGoldUp;
			CharProp.MagnetTimeUp += pc.MagnetTimeUp;
			CharProp.ColorStarUp += pc.ColorStarUp;
			CharProp.ZoomTimeUp += pc.ZoomTimeUp;
			CharProp.RushTimeUp += pc.RushTimeUp;
		}
	}

	/// <summary>
	/// Unlike SetPetCharProp, this starts the two stamina and daily-quest bonuses from zero before
	/// summing them across the pets.
	/// </summary>
	public static void SetPetProp(PetSaveStruct[] pets)
	{
		// reset the value to zero
		PlayerInfo.Prop.VIT_RenewUp = 0;
		PlayerInfo.Prop.DailyQuestUp = 0;

		for (int i = 0; i < pets.Length; ++i)
		{
			if (pets[i] == null)
			{
				continue;
			}
			PetConfigStruct pc = pets[i].petConfig;
			if (pc == null)
			{
				continue;
			}
			PlayerInfo.Prop.VIT_RenewUp += pc.VIT_RenewUp;
			PlayerInfo.Prop.DailyQuestUp += pc.DailyQuestUp;
		}
	}

	public static void SetLevelProp()
	{
		CharacterProp cp = PlayerInfo.CharProp;
		SetLevelProp(PlayerInfo.Player.ModelID, PlayerInfo.CharProp.Level, ref cp);
		PlayerInfo.CharProp = cp;
	}

	/// <summary>
	/// Recomputes the bonuses for cp's level and stores cp in charaList. LevelUp relies on this to
	/// keep its new level.
	/// </summary>
	public static void SetLevelProp(int modelid, CharacterProp cp)
	{
		SetLevelProp(modelid, cp.Level, ref cp);
		PlayerInfo.Prop.charaList[modelid] = cp;
	}

	public static int GetGoldToLevelup(int level, int modelid)
	{
		LuaSystem.GlobalPCall("升级金币",
			level,
			modelid);
		return (int)LuaSystem.ToGlobalObject("金币数", typeof(int));
	}

	/// <summary>
	/// A model with no shop entry counts as not limited.
	/// </summary>
	public static bool IsLevelLimited(int modelid)
	{
		ModelInfo mi = MenuGetModelInfo(modelid);
		if (mi == null)
		{
			return false;
		}
		return (mi.charProp.Level >= mi.charProp.LevelLimit);
	}

	/// <summary>
	/// Needs an owned model below its level limit and enough gold for levelupGold. It then pays,
	/// raises the level, recomputes and stores the bonuses, saves, and awards points.
	/// </summary>
	public static bool LevelUp(int modelid)
	{
		ModelInfo mi = MenuGetModelInfo(modelid);

		if (mi == null || !mi.isBuyed)
		{
			return false;
		}

		if (mi.charProp.Level >= mi.charProp.LevelLimit)
		{
			return false;
		}

		int needgold = mi.levelupGold;

		if (GetGold() < needgold)
		{
			return false;
		}

		SubGold(needgold);
		mi.charProp.Level++;
		SetLevelProp(modelid, mi.charProp);
		PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);
		AddJiFen(5);

		return true;
	}
#endregion
#region 人物买卖
	/// <summary>
	/// Adding a character that is already owned keeps its existing props, but the characters are
	/// saved again anyway.
	/// </summary>
	public static void AllowNewCharacter(int modelid)
	{
		if (!PlayerInfo.Prop.charaList.ContainsKey(modelid))
		{
			PlayerInfo.Prop.charaList.Add(modelid, new CharacterProp());
		}

		PlayerSave.SaveCharacters();
	}

	public static bool IsHaveCharacter(int modelid)
	{
		return PlayerInfo.Prop.charaList.ContainsKey(modelid);
	}

	public static void SetModelChoice(int modelid)
	{
		PlayerInfo.Prop.ModelChoice = modelid;
		PlayerSave.Save("pp:mc", PlayerInfo.Prop.ModelChoice);
	}
#endregion

	public class ModelInfo
	{
		// prop
		public CharacterProp charProp;
		// index
		public int modelID;
		// price
		public int goldPrice;
		public int jewelPrice;
		// name
		public string name;	
		public string desc;
		// isBuyed
		public bool isBuyed;
		// levelup
		public int levelupGold;
	}
		
	/// <summary>
	/// Builds display data from the saved props, or from fresh props for an unowned model, with
	/// work values cleared and level bonuses applied. Returns null when no 买人物 shop entry sells
	/// this model.
	/// </summary>
	public static ModelInfo MenuGetModelInfo(int modelid)
	{
		ModelInfo retval = new ModelInfo();

		if(!PlayerInfo.Prop.charaList.TryGetValue(modelid, out retval.charProp))
		{
			retval.charProp = new CharacterProp();
		}

		retval.charProp.ClearWork();
		SetLevelProp(modelid, retval.charProp.Level, ref retval.charProp);

		GoodList.GoodOne modelGoodOne = null;
		foreach (var each in GoodList.SellGoodList)
		{
			if ((each.Value.windowindex == GoodsPanel.WindowType.买人物) && (each.Value.type == GoodList.GoodType.AddCharaceter) && ((int)each.Value.args[0] == modelid))
			{
				modelGoodOne = each.Value;
				break;
			}
		}

		if (modelGoodOne == null)
		{
			return null;
		}

		retval.goldPrice = modelGoodOne.priceGold;
		retval.jewelPrice = modelGoodOne.priceJewel;
		retval.name = modelGoodOne.name;
		retval.desc = modelGoodOne.desc;

		retval.isBuyed = IsHaveCharacter(modelid);
		retval.modelID = modelid;
		retval.levelupGold = GetGoldToLevelup(retval.charProp.Level, retval.modelID);

		return retval;
	}

	/// <summary>
	/// Finds the same shop entry as MenuGetModelInfo and runs a normal purchase, which unlocks the
	/// character through AllowNewCharacter.
	/// </summary>
	public static bool MenuBuyModel(int modelid)
	{
		GoodList.GoodOne modelGoodOne = null;
		foreach (var each in GoodList.SellGoodList)
		{
			if ((each.Value.windowindex == GoodsPanel.WindowType.买人物) && (each.Value.type == GoodList.GoodType.AddCharaceter) && ((int)each.Value.args[0] == modelid))
			{
				modelGoodOne = each.Value;
				break;
			}
		}

		if (modelGoodOne == null)
		{
			return false;
		}

		return BuyItem(modelGoodOne);
	}

#region 游戏结算复活
	/// <summary>
	/// At most three revives per run.
	/// </summary>
	public static bool IsReviveOverMax()
	{
		return PlayerInfo.Runtime.ReviveCount >= 3;
	}

	/// <summary>
	/// The jewel price comes from Lua and depends on how many revives have already been used.
	/// </summary>
	public static int RevivePrice()
	{
		LuaSystem.GlobalPCall("复活钻石",
			PlayerInfo.Runtime.ReviveCount
			);
		return (int)LuaSystem.ToGlobalObject("需要钻石", typeof(int));
	}

	/// <summary>
	/// Checks the limit and the balance, then revives. The player is put at a random flight
	/// position, the game is paused, and the UI tween and countdown are started before jewels are
	/// deducted.
	/// </summary>
	public static bool ReviveGold()
	{
		if (IsReviveOverMax())
		{
			return false;
		}

		int needJewel = RevivePrice();
		if (GetJewel() < needJewel)
		{
			return false;
		}

		// Counted before the next RevivePrice call, so the next revive is priced with the new
		// count.
		++PlayerInfo.Runtime.ReviveCount;

		PlayerInfo.Player.GameRevive();
		PlayerInfo.Player.ModelID = PlayerInfo.Prop.ModelChoice;
		PlayerInfo.Player.ToRandomFlyPos(true);

		PlayerInfo.IsPause = true;

		UIPlayTween _tween = UIManage.Instance.UIGame.GetComponent<UIPlayTween>();
		_tween.tweenGroup = 0;
		_tween.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
		_tween.Play(true);
		UIManage.Instance.UIGame.begin倒数();

		SubJewel(needJewel);
		UITongyong.Instance.SoundQian.Play();

		return true;
	}
#endregion

#region 宠物
	public static List<PetSaveStruct> GetPetsWithID(int petid)
	{
		List<PetSaveStruct> retval = new List<PetSaveStruct>();

		foreach (var each in PlayerInfo.Prop.petList)
		{
			if (each.Value.petid == petid)
			{
				retval.Add(each.Value);
			}
		}

		return retval;
	}

	public static int GetPetCount(int petid)
	{
		return GetPetsWithID(petid).Count;
	}

	/// <summary>
	/// Removes the first count pets with this id in the order the dictionary enumerates them, and
	/// only if enough are owned.
	/// </summary>
	public static bool DelPetCount(int petid, int count)
	{
		List<PetSaveStruct> haveList = GetPetsWithID(petid);
		if (haveList.Count < count)
		{
			return false;
		}

		for (int i = 0; i < count; ++i)
		{
			PlayerInfo.Prop.petList.Remove(haveList[i].guid);
		}

		PlayerSave.SaveAllPet();

		return true;
	}

	public static bool DelPetCount(PetSaveStruct pet)
	{
		if(!PlayerInfo.Prop.petList.Remove(pet.guid))
		{
			return false;
		}

		PlayerSave.SaveAllPet();

		return true;
	}

	public static List<PetSaveStruct> GetHavePetList()
	{
		List<PetSaveStruct> retval = new List<PetSaveStruct>();

		foreach (var each in PlayerInfo.Prop.petList)
		{
			retval.Add(each.Value);
		}

		return retval;
	}

	/// <summary>
	/// Creates new PetSaveStruct objects until one has a guid that is not already a key. HavedPet
	/// marks the id as obtained and is not cleared when pets are deleted.
	/// </summary>
	public static PetSaveStruct AddPet(int petid)
	{
		PetSaveStruct toadd;
		do
		{
			toadd = new PetSaveStruct();
			toadd.petid = petid;
			toadd.isNew = true;
		}
		while (PlayerInfo.Prop.petList.ContainsKey(toadd.guid));
		
		PlayerInfo.Prop.petList.Add(toadd.guid, toadd);
		PlayerInfo.Prop.HavedPet[petid] = true;

		PlayerSave.SaveAllPet();

		return toadd;
	}

	public static void SetChoicePet(PetSaveStruct ps)
	{
		PlayerInfo.Prop.PetChoice = ps;
		PlayerSave.SavePetChoice();
	}

	/// <summary>
	/// True when adding wantadd pets would exceed MaxPet. With 48 owned, a limit of 50 and wantadd
	/// 3, 51 &gt; 50 gives true.
	/// </summary>
	public static bool PetFull(int wantadd)
	{
		return PlayerInfo.Prop.petList.Count + wantadd > PlayerInfo.MaxPet;
	}
#endregion
}
