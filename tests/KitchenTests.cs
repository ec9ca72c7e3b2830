/*
 * Checks the kitchen stations one at a time, each test starting in endless mode after a two-second
 * wait. Stations are used through clicks on named objects, and the checks cover the held item
 * type, which objects are shown, and logged output. The stations include dispensers, the frier,
 * the cooker's spikes and the taps. Two theories map topping choices to the langos and parek types
 * and show that putting an item down and picking it up keeps its type.
 */
using UnityEngine;
using Xunit;
using static Player;

public class KitchenTests
{
    public KitchenTests()
    {
        Start();
        // Each test starts in the kitchen with a customer already ordering.
        Do("click Endless", "wait 2");
    }

    [Fact]
    public void ClickReachesEveryInteractableOnAnObjectWithinFiveUnits()
    {
        // After Escape the camera is back at the menu, so the Trash is out of reach. The cheese
        // stays in the hand and nothing is logged.
        Do("click CheeseBowl", "key Escape", "wait 2", "click Trash");
        Assert.Equal(ItemType.Cheese, Hand.heldObjType);
        Assert.DoesNotContain("Interacted with", Output.ToString());

        // Back in the kitchen the same click empties the hand, logs the interaction and plays the
        // trash sound.
        Do("click Endless", "wait 2", "click Trash");
        Assert.Null(Hand.heldObj);
        Assert.Contains("Interacted with: Trash", Output.ToString());
        Assert.Contains("[audio] Trash plays", Output.ToString());
    }

    [Fact]
    public void DispenserGivesTakesBackAndHidesItsBottleWhileHeld()
    {
        Do("click MayoStand");
        Assert.Equal(ItemType.Mayo, Hand.heldObjType);
        Assert.False(Shown("MayoBottle"));
        Do("click MayoStand");
        Assert.Null(Hand.heldObj);
        Assert.True(Shown("MayoBottle"));
        // Throwing a held topping away also shows its bottle on the stand again.
        Do("click MayoStand", "click Trash");
        Assert.True(Shown("MayoBottle"));
    }

    [Fact]
    public void HeldItemSitsOnTheHoldPlaneUnderTheCursor()
    {
        foreach (string target in new[] { "RollBag", "CheeseBowl" })
        {
            Do("click " + target);
            Vector3 onScreen = Camera.main.WorldToScreenPoint(Hand.heldObj.position);
            // The held item stays at z = 1.5 and projects onto the cursor to within 0.1 pixels.
            Assert.Equal(1.5f, Hand.heldObj.position.z, 3);
            Assert.Equal(Input.mousePosition.x, onScreen.x, 1);
            Assert.Equal(Input.mousePosition.y, onScreen.y, 1);
        }
        // Clicking the cheese bowl while holding a roll does not swap it, so the roll is still
        // held.
        Assert.Equal(ItemType.RohlikRaw, Hand.heldObjType);
    }

    [Fact]
    public void FrierRefusesOtherItemsAndDoughPutBackFriesOn()
    {
        Do("click CheeseBowl", "click Frier");
        Assert.Equal(ItemType.Cheese, Hand.heldObjType);
        // One second after the dough is placed, its fried copy is shown on the frier.
        Do("click Trash", "click DoughBowl", "click Frier", "wait 1");
        Assert.True(Shown("DoughRaw(Clone)"));
        Do("click Frier");
        Assert.Equal(ItemType.DoughRaw, Hand.heldObjType);
        // Placed back, the dough is done after 2.5 seconds, and after another 7 seconds on the
        // frier it is burnt.
        Do("click Frier", "wait 2.5", "click Frier");
        Assert.Equal(ItemType.DoughDone, Hand.heldObjType);
        Do("click Frier", "wait 7", "click Frier");
        Assert.Equal(ItemType.DoughBurn, Hand.heldObjType);
    }

    [Fact]
    public void CookerTakesRawRollsOnFreeSpikesOnlyAndGivesDoneOnes()
    {
        // The cooker has two spikes, so the third raw roll stays in the hand.
        Do("click RollBag", "click Cooker", "click RollBag", "click Cooker", "click RollBag", "click Cooker");
        Assert.Equal(ItemType.RohlikRaw, Hand.heldObjType);
        // With an empty hand, the cooker gives nothing back before the rolls are done.
        Do("click Trash", "click Cooker");
        Assert.Null(Hand.heldObj);
        Do("wait 2", "click Cooker");
        Assert.Equal(ItemType.RohlikDone, Hand.heldObjType);
        // A done roll can be placed back on a free spike.
        Do("click Cooker");
        Assert.Null(Hand.heldObj);
        Assert.True(Shown("Spike1Done") && Shown("Spike2Done"));
    }

    [Fact]
    public void TapFillsInFourStagesAndGivesOnlyAFullCup()
    {
        // After two seconds only the first of the fill stages is shown.
        Do("click CupStack", "click TapMal", "wait 2");
        Assert.True(Shown("TapMalStage1"));
        Assert.False(Shown("TapMalStage2"));
        // Clicking before the cup is full leaves the cup in the tap.
        Do("click TapMal");
        Assert.Null(Hand.heldObj);
        Do("wait 3", "click TapMal");
        Assert.Equal(ItemType.CupMal, Hand.heldObjType);
        // Once the full cup is taken, the fill stage objects are hidden.
        Assert.False(Shown("TapMalStage3"));
    }

    [Theory]
    [InlineData(false, false, false, LangosType.Langos)]
    [InlineData(false, true, false, LangosType.LangosCh)]
    [InlineData(false, true, true, LangosType.LangosChK)]
    [InlineData(false, false, true, LangosType.LangosK)]
    [InlineData(true, false, false, LangosType.LangosM)]
    [InlineData(true, true, false, LangosType.LangosMCh)]
    [InlineData(true, true, true, LangosType.LangosMChK)]
    [InlineData(true, false, true, LangosType.LangosMK)]
    public void ToppingsGiveTheLangosTypeAndPutBackKeepsIt(bool mayo, bool cheese, bool ketchup, LangosType type)
    {
        MakeLangos(mayo, cheese, ketchup);
        Assert.Equal(ItemType.FinalLangos, Hand.heldObjType);
        Assert.Equal(type, Hand.finalLangosType);
        // The first click puts the finished item down and the second picks it up again, so the
        // type must survive the round trip.
        Do("click PrepStation", "click PrepStation");
        Assert.Equal(type, Hand.finalLangosType);
    }

    [Theory]
    [InlineData(false, false, false, ParekType.Rohlik)]
    [InlineData(true, false, false, ParekType.RohlikP)]
    [InlineData(true, false, true, ParekType.RohlikPK)]
    [InlineData(true, true, true, ParekType.RohlikP)]
    public void ToppingsGiveTheParekTypeAndPutBackKeepsIt(bool parek, bool mustard, bool ketchup, ParekType type)
    {
        MakeParek(parek, mustard, ketchup);
        Assert.Equal(ItemType.FinalParek, Hand.heldObjType);
        Assert.Equal(type, Hand.finalParekType);
        Do("click PrepStation", "click PrepStation");
        Assert.Equal(type, Hand.finalParekType);
    }

    [Fact]
    public void SecondHelpingOfAToppingStaysInTheHand()
    {
        PlaceDoneDough();
        // The first mayo goes onto the dough; the second is refused and stays in the hand.
        Do("click MayoStand", "click PrepStation", "click MayoStand", "click PrepStation");
        Assert.Equal(ItemType.Mayo, Hand.heldObjType);
        Do("click Trash", "click PrepStation", "click Trash");
        PlaceDoneRoll();
        Do("click KetchupStand", "click PrepStation", "click KetchupStand", "click PrepStation");
        Assert.Equal(ItemType.Ketchup, Hand.heldObjType);
    }
}
