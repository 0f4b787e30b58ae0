/*
 * Drives the pet panel through the game, reached from the character screen: buying eggs with gold,
 * paging new-pet cards, equipping a pet onto the chosen character, fusing five pets into one of
 * the next rank, and collecting a pet's timed gift. Most tests give themselves exactly the money a
 * step costs, so a balance of 0, or an untouched balance, proves what was charged. Cards and lists
 * are looked up live through Driver and Host on each read. Each test ends with Driver.Stop, and
 * the first reloads its save to check that pets and the equipped choice come back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PetTests
{
    /// <summary>From the character screen, the pet panel opens; its two first-time pages are closed.</summary>
    static void OpenPets()
    {
        ToCharacters();
        Tap("CameraDragShow.Show");
        // Up to three passes close whichever first-time page shows, in either order.
        for (int i = 0; i < 3; i++)
            if (Page("宠购") || Page("宠合")) Tap("JiaoxueP.Close");
    }

    static ChongItems List { get { return (ChongItems)Driver.Live("ChongItems"); } }
    static List<PetSaveStruct> Pets { get { return PlayerInterface.GetHavePetList(); } }
    static string Msg { get { return UITongyong.Instance.UIMsg.Lmsg.text; } }

    /// <summary>The active new-pet card, if any.</summary>
    static ChongItem NewCard()
    {
        // SingleOrDefault fails if more than one new card is active, so every call also checks
        // that the new pets show one at a time.
        return Host.LiveObjects(typeof(ChongItem)).Cast<ChongItem>().SingleOrDefault(c => c.mChongNewlist != null && c.gameObject.activeInHierarchy);
    }

    [Fact]
    public void BuyBrowseEquipAndFusePetsAndTheSaveKeepsThem()
    {
        string data = NewData();
        ToMenu(data);
        OpenPets();
        Toggle("Tab购买");
        Tap("ChongBuyP.Buy1", 40);                               // the first one is free
        Assert.Single(Pets);
        Assert.True(PlayerInfo.Prop.FreeChong);
        // 6000, 16000 and 24000 are the prices of Buy1, Buy3 and Buy5 after the free egg. Pets
        // total 1 + 1 + 3 + 5 = 10, and gold ends at 0.
        PlayerInterface.AddGold(6000 + 16000 + 24000, MoneyGetByWay.debug);   // the test's own wallet
        Tap("ChongBuyP.Buy1", 40);
        Tap("ChongBuyP.Buy3", 40);
        Tap("ChongBuyP.Buy5", 40);
        Assert.Equal(10, Pets.Count);
        Assert.Equal(0, PlayerInterface.GetGold());
        // rank / 10 gives the tier: 0 is 星 and 1 is 月, as the fusion below uses.
        Assert.All(Pets, p => Assert.Equal(0, p.petConfig.rank / 10));   // eggs hold 星 pets

        ChongItem shown = NewCard();                             // the new ones show one at a time
        Assert.Equal(Pets[0].petConfig.name, shown.LName.text);
        Tap(Spec(shown) + ".Hidethis");
        Assert.NotSame(shown, NewCard());
        Assert.Equal(Pets[1].petConfig.name, NewCard().LName.text);

        Toggle("Tab宠物");
        Assert.Equal(10, List.petItemList.Count);
        Toggle("Tab月");
        Assert.Empty(List.petItemList);
        Toggle("Tab星");
        Assert.Equal(10, List.petItemList.Count);

        ChongItem card = List.petItemList[3];
        PetSaveStruct pet = card.SaveStruct;
        Tap(Spec(card) + ".OnClick");                            // equip: it follows the chosen character
        Assert.Same(pet, PlayerInfo.Prop.PetChoice);
        Transform holder = MenuManage.Instance.modelCtrl.modelList[1].transform.Find("petModel");
        Assert.Equal("BB_" + pet.petid + "(Clone)", holder.GetChild(0).name);
        // The bonus is shown as AddGoldUp × 100 rounded to two places, for example 0.025 →
        // "+2.5%".
        Assert.Contains("+" + JFTools.Round(pet.petConfig.AddGoldUp * 100, 2) + "%", MenuManage.Instance.UI_Modelinfo.Ljinbi.text);
        Assert.True(List.petItemList[3].isUser.enabled);
        Tap(Spec(List.petItemList[3]) + ".OnClick");             // unequip
        Assert.Null(PlayerInfo.Prop.PetChoice);
        Assert.Equal(0, holder.childCount);
        // This third tap equips the pet again, so the fusion below must pass over it; that is
        // checked with Assert.Same afterwards.
        Tap(Spec(List.petItemList[3]) + ".OnClick");

        PlayerInterface.AddJewel(48, MoneyGetByWay.debug);
        Toggle("Tab合成");
        // 48 diamonds is the exact fusion cost. Pets go 10 − 5 + 1 = 6.
        Tap("ChongHeP.Hecheng", 40);                             // five 星 pets (not the equipped one) for one 月 pet
        Assert.Equal(6, Pets.Count);
        Assert.Equal(0, PlayerInterface.GetJewel());
        PetSaveStruct moon = Pets.Single(p => p.petConfig.rank / 10 == 1);
        Assert.Equal(moon.petConfig.name, ((ChongHeP)Driver.Live("ChongHeP")).newPTItem.LName.text);
        Assert.Same(pet, PlayerInfo.Prop.PetChoice);

        ToMenu(data);                                            // the next start loads them from the server
        Assert.Equal(6, Pets.Count);
        Assert.Equal(pet.guid, PlayerInfo.Prop.PetChoice.guid);
        Assert.True(PlayerInfo.Prop.PetChoice.isInUse);
        Assert.Contains(Pets, p => p.guid == moon.guid);
        Driver.Stop();
    }

    [Fact]
    public void AFullBagShortMoneyOrFewerThanFivePetsBuyOrFuseNothing()
    {
        ToMenu();
        OpenPets();
        Toggle("Tab购买");
        Tap("ChongBuyP.Buy1", 40);
        Tap("ChongBuyP.Buy1");
        Assert.Contains("金币不足", Msg);
        Tap("UIMSG.Close");
        // One bought pet plus 28 added makes 29, and Buy3 is then refused with gold and pet count
        // unchanged.
        for (int i = 0; i < 28; i++) PlayerInterface.AddPet(101);
        PlayerInterface.AddGold(16000, MoneyGetByWay.debug);
        Tap("ChongBuyP.Buy3", 40);
        Assert.Contains("购买失败。您已拥有29只宠物", Msg);
        Assert.Equal(29, Pets.Count);
        Assert.Equal(16000, PlayerInterface.GetGold());
        Tap("UIMSG.Close");

        Toggle("Tab合成");
        Toggle("HeTab月");                                       // 月→日 needs 88 diamonds and five 月 pets
        Tap("ChongHeP.Hecheng", 40);
        Assert.Contains("钻石不足", Msg);
        Tap("UIMSG.Close");
        PlayerInterface.AddJewel(88, MoneyGetByWay.debug);
        Tap("ChongHeP.Hecheng", 40);
        Assert.Contains("数量不足", Msg);
        Assert.Equal(29, Pets.Count);
        Assert.Equal(88, PlayerInterface.GetJewel());
        Driver.Stop();
    }

    [Fact]
    public void APetsGiftIsRefusedUntilDueThenGivenOnce()
    {
        ToMenu();
        PetSaveStruct pet = PlayerInterface.AddPet(304);         // 雷霆咆哮: 800 gold every nine hours
        OpenPets();
        ChongItem card = List.petItemList.Single();
        Assert.True(card.AddGift.gameObject.activeSelf);
        // Just after the pet is added, 8 or 9 hours remain, so the gift button has no collider and
        // a tap gives nothing.
        Assert.Matches("^0[89]:", card.AddGift.Ltime.text);
        Assert.False(card.AddGift.collider.enabled);
        Tap(Spec(card) + ".GetGift");
        Assert.Equal(0, PlayerInterface.GetGold());

        // Moving the last gift time back by 9 × 3600 seconds makes the gift due. The second tap
        // gives nothing more, so gold is 800, not 1600.
        pet.lastAddGift -= 9 * 3600;                             // nine hours later
        Driver.Frames(2);
        Assert.Equal("00:00:00", card.AddGift.Ltime.text);
        Assert.True(card.AddGift.collider.enabled);
        Tap(Spec(card) + ".GetGift");
        Tap(Spec(card) + ".GetGift");
        Assert.Equal(800, PlayerInterface.GetGold());
        Assert.Matches("^0[89]:", card.AddGift.Ltime.text);      // the next one is nine hours away
        // The new gift time is written under the save key "pt:0.lg", apparently for the first pet,
        // and must equal the in-memory value.
        Assert.Equal(pet.lastAddGift, (long)PlayerSave.Load("pt:0.lg", 0L));
        Driver.Stop();
    }

    [Fact]
    public void APetsStarsStandInARow()
    {
        ToMenu();
        PlayerInterface.AddPet(109);                             // 月光小兔: four stars
        OpenPets();
        List<GameObject> stars = List.petItemList.Single().GridTrans.GetRankList();
        Assert.Equal(4, stars.Count);
        // Four different x positions for four stars means none overlap, so they stand side by
        // side.
        Assert.Equal(4, stars.Select(s => s.transform.position.x).Distinct().Count());
        Driver.Stop();
    }
}
