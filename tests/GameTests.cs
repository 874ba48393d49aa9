/*
 * Plays the example game end to end: Town.Build sets up the scene, Hold presses a key for a number
 * of frames, Wait runs idle frames, and Screen returns the visible texts by slot (dialogue,
 * prompt, prompt2, confirm, camera). The helpers build on one another, Started then LightsOut then
 * InWoods, so each test starts from a known point in the story. Tests then assert on those texts,
 * the manager's flags and gamestate, and the player's path parameter currentt.
 */
using UnityEngine;
using Xunit;

// The game played with typed keys through the example's scene. From the start, holding D walks
// right: about 80 steps to the light shop, then 100 more to each of the rock and water shops, the
// altars to Snow and Rain, the woods' edge and the woods, and 200 more to the machines.
public class GameTests
{
    // built, and past the title's introduction
    static Town Started()
    {
        Town town = Town.Build();
        for (int i = 0; i < 3; i++)
        {
            // The first Return leaves the title and the next two step through the introduction's
            // lines, after which the main camera is live and the player is free.
            town.Hold(KeyCode.Return, 1);
        }
        return town;
    }

    // Return until the dialogue box closes
    static void Talk(Town town)
    {
        // At most five presses, so a box that never empties ends the loop and fails the later
        // assertions instead of hanging.
        for (int i = 0; i < 5 && town.Screen()["dialogue"] != ""; i++)
        {
            town.Hold(KeyCode.Return, 1);
        }
    }

    // at the light shop: asked, entered, talked, left
    static void LightShop(Town town)
    {
        town.Hold(KeyCode.E, 1);
        town.Hold(KeyCode.E, 1);
        Talk(town);
        town.Hold(KeyCode.E, 1);
    }

    // the five lights out: the three shops, then the candles of the two altars
    static Town LightsOut()
    {
        Town town = Started();
        // The light shop must come first: the rock and water shops only put their lights out once
        // it is done.
        town.Hold(KeyCode.D, 80);
        LightShop(town);
        for (int shop = 0; shop < 2; shop++)
        {
            town.Hold(KeyCode.D, 100);
            // These two shops open on a single E, with no question to confirm.
            town.Hold(KeyCode.E, 1);
            Talk(town);
            town.Hold(KeyCode.E, 1);
        }
        for (int altar = 0; altar < 2; altar++)
        {
            town.Hold(KeyCode.D, 100);
            // Past the shops come the altars to Snow and Rain; one E at each is enough here.
            town.Hold(KeyCode.E, 1);
        }
        return town;
    }

    // on the woods path, free to walk on
    static Town InWoods()
    {
        Town town = LightsOut();
        town.Hold(KeyCode.D, 200);
        town.Hold(KeyCode.E, 1);
        // Return answers the woods' call and moves the player onto the woods path.
        town.Hold(KeyCode.Return, 1);
        Talk(town);
        return town;
    }

    [Fact]
    public void ReturnLeavesTheTitleThroughTheIntroduction()
    {
        Town town = Town.Build();
        SolsticeGameManager gm = town.manager;
        // The first Return hides the title menu, shows the game UI, starts the looping track and
        // opens the introduction.
        town.Hold(KeyCode.Return, 1);
        Assert.False(gm.Menu[0].activeSelf);
        Assert.True(gm.UI[0].activeSelf);
        Assert.True(gm.looping.isPlaying);
        Assert.Equal("Tonight is the longest night of the year.", town.Screen()["dialogue"]);
        town.Hold(KeyCode.Return, 1);
        town.Hold(KeyCode.Return, 1);
        Assert.Equal("MainCam", town.Screen()["camera"]);
        Assert.False(gm.pc.freezeplayer);
        Assert.Equal("[A & D / Arrow Keys] move", town.Screen()["prompt"]);
        // The looping track stops on its own within 310 idle frames.
        town.Wait(310);
        Assert.False(gm.looping.isPlaying);
    }

    [Fact]
    public void LinesShowOneByOneAndTheLastClosesTheBox()
    {
        Town town = Town.Build();
        town.Hold(KeyCode.Return, 1);
        // Space advances a line just as Return does.
        town.Hold(KeyCode.Space, 1);
        Assert.Equal("The shops still burn their lights, and the altars are dry.", town.Screen()["dialogue"]);
        Assert.True(town.manager.inConvo);
        // Return on the last line closes the box and ends the conversation, after which the
        // contemplate prompt shows.
        town.Hold(KeyCode.Return, 1);
        Assert.Equal("", town.Screen()["dialogue"]);
        Assert.False(town.manager.inConvo);
        Assert.Equal("[Q] Contemplate", town.Screen()["prompt2"]);
    }

    [Fact]
    public void KeysWalkThePlayerFacingTheWay()
    {
        Town town = Started();
        BetterPathPlayerController pc = town.player;
        Vector3 start = pc.transform.position;
        float scale = pc.transform.localScale.x;
        float bounce = pc.bs[0].transform.position.y;
        // The player starts at t = 3.8: ten frames of A add 0.01 each for 3.9, the x scale flips
        // to face left and the bounce child moves.
        for (int i = 0; i < 10; i++)
        {
            Host.Frame(KeyCode.A);
        }
        Assert.Equal(3.9f, pc.currentt, 3);
        Assert.Equal(-scale, pc.transform.localScale.x);
        Assert.NotEqual(bounce, pc.bs[0].transform.position.y);
        Host.Frame();
        Assert.False(pc.bs[0].enabled);
        // Right takes 0.01 a frame off t, so twenty frames bring 3.9 down to 3.7 and the scale
        // flips back.
        town.Hold(KeyCode.RightArrow, 20);
        Assert.Equal(3.7f, pc.currentt, 3);
        Assert.Equal(scale, pc.transform.localScale.x);
        Assert.NotEqual(start, pc.transform.position);
    }

    [Fact]
    public void TWrapsAtBothEndsOfTheClosedPath()
    {
        Town town = Started();
        // t runs from 0 to 10 on the closed path: 400 frames of D take 3.8 down by 4 to −0.2,
        // which wraps to 9.8.
        town.Hold(KeyCode.D, 400);
        Assert.Equal(9.8f, town.player.currentt, 2);
        // Thirty frames of A add 0.3 for 10.1, which wraps to 0.1.
        town.Hold(KeyCode.A, 30);
        Assert.Equal(0.1f, town.player.currentt, 2);
    }

    [Fact]
    public void AreasShowTheirPromptWhileThePlayerIsIn()
    {
        Town town = Started();
        town.Hold(KeyCode.D, 80);
        Assert.Equal("[E] enter Light Shop", town.Screen()["prompt"]);
        // another collider passing through leaves the player's prompt
        GameObject prop = new GameObject("Prop");
        prop.AddComponent<Collider>();
        prop.transform.position = town.player.transform.position;
        // One frame with the prop overlapping the player, then one with it gone, before the prompt
        // is checked.
        town.Wait(1);
        prop.transform.position = new Vector3(1000, 0, 0);
        town.Wait(1);
        Assert.Equal("[E] enter Light Shop", town.Screen()["prompt"]);
        // Fifty more frames carry the player out of the light shop's area, and its prompt clears.
        town.Hold(KeyCode.D, 50);
        Assert.Equal("", town.Screen()["prompt"]);
    }

    [Fact]
    public void LightShopAsksEntersTalksAndPutsItsLightsOut()
    {
        Town town = Started();
        SolsticeGameManager gm = town.manager;
        town.Hold(KeyCode.D, 80);
        town.Hold(KeyCode.E, 1);
        // The light shop asks before entering; the second E confirms and switches to its camera.
        Assert.StartsWith("Enter Light Shop?", town.Screen()["confirm"]);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("LightCam", town.Screen()["camera"]);
        Assert.Equal("Welcome. Every lamp in this shop is lit for you.", town.Screen()["dialogue"]);
        Talk(town);
        // Finishing the talk sets gamestate to 1 and shows cactus and panelluses.
        Assert.Equal(1, gm.gamestate);
        Assert.True(gm.cactus.activeSelf && gm.panelluses.activeSelf);
        // Leaving switches the sign from on to off and puts the shop's lights out.
        town.Hold(KeyCode.E, 1);
        Assert.Equal("MainCam", town.Screen()["camera"]);
        Assert.False(gm.Llights.activeSelf || gm.lightsignon.activeSelf);
        Assert.True(gm.lightsignoff.activeSelf);
    }

    [Fact]
    public void RockAndWaterShopsTalkThenPutTheirLightsOut()
    {
        Town town = Started();
        SolsticeGameManager gm = town.manager;
        // 180 frames reach the rock shop directly; before the light shop is done, its talk is the
        // warm-stones line.
        town.Hold(KeyCode.D, 180);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("RockCam", town.Screen()["camera"]);
        Assert.Equal("Stones keep the warmth of the day long after it is gone.", town.Screen()["dialogue"]);
        Talk(town);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("MainCam", town.Screen()["camera"]);
        // Back 100 frames to the light shop and forward again: now the rock shop's line is about
        // putting its fire out, and RLights is already off when the talk opens.
        town.Hold(KeyCode.A, 100);
        LightShop(town);
        town.Hold(KeyCode.D, 100);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("The night has come. I will put my fire out.", town.Screen()["dialogue"]);
        Assert.False(gm.RLights.activeSelf);
        Talk(town);
        // The end of that talk shows hollyla; the water shop next along does the same with WLights
        // and yuzu.
        Assert.True(gm.hollyla.activeSelf);
        town.Hold(KeyCode.E, 1);
        town.Hold(KeyCode.D, 100);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("WaterCam", town.Screen()["camera"]);
        Assert.Equal("The night has come. Let the lamps sleep.", town.Screen()["dialogue"]);
        Assert.False(gm.WLights.activeSelf);
        Talk(town);
        Assert.True(gm.yuzu.activeSelf);
    }

    [Fact]
    public void ShopsWithTheirLightsOutStayShut()
    {
        Town town = Started();
        town.Hold(KeyCode.D, 80);
        LightShop(town);
        // A finished light shop no longer asks to be entered.
        town.Hold(KeyCode.E, 1);
        Assert.Equal("", town.Screen()["confirm"]);
        town.Hold(KeyCode.D, 100);
        town.Hold(KeyCode.E, 1);
        Talk(town);
        // The first E leaves the finished rock shop; the second leaves the player on the main
        // camera, free and with no dialogue, instead of entering again.
        town.Hold(KeyCode.E, 1);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("MainCam", town.Screen()["camera"]);
        Assert.False(town.player.freezeplayer);
        Assert.Equal("", town.Screen()["dialogue"]);
    }

    [Fact]
    public void AltarPoursWhenTippedAndTheAltarTalks()
    {
        Town town = Started();
        Altar altar = town.manager.Alt1;
        // 380 frames of D reach the altar to Snow, whose E opens its own camera and pour prompt.
        town.Hold(KeyCode.D, 380);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("Altar1Cam", town.Screen()["camera"]);
        Assert.True(altar.gameObject.activeSelf);
        Assert.Equal("[A & D / Arrow Keys] pour light", town.Screen()["prompt2"]);
        // Forty frames of A tip the bottle far enough to start the pour and show the liquid.
        town.Hold(KeyCode.A, 40);
        Assert.True(altar.hasPoured && altar.liquid.gameObject.activeSelf);
        // 200 idle frames let the pour finish, with the liquid grown past maxScale, the plane
        // raised and the altar's line shown.
        town.Wait(200);
        Assert.True(altar.finishedPour);
        Assert.True(altar.liquid.localScale.y > altar.maxScale && altar.liquidPlane.localPosition.y > 0);
        Assert.Equal("The light runs down into the ground.", town.Screen()["dialogue"]);
        Talk(town);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("MainCam", town.Screen()["camera"]);
    }

    [Fact]
    public void BottlePoursOnceAndHidesWhenLeftUnpoured()
    {
        Town town = Started();
        Altar altar = town.manager.Alt1;
        town.Hold(KeyCode.D, 380);
        town.Hold(KeyCode.E, 1);
        // E again leaves the altar without pouring and the bottle's renderer goes off; a third E
        // comes back and shows it again.
        town.Hold(KeyCode.E, 1);
        Assert.False(altar.GetComponent<Renderer>().enabled);
        town.Hold(KeyCode.E, 1);
        Assert.True(altar.GetComponent<Renderer>().enabled);
        town.Hold(KeyCode.A, 40);
        town.Wait(200);
        Talk(town);
        // Tipping back and forth after the pour starts no second pour and opens no dialogue.
        town.Hold(KeyCode.D, 30);
        town.Hold(KeyCode.A, 40);
        Assert.False(town.manager.pouring);
        Assert.Equal("", town.Screen()["dialogue"]);
    }

    [Fact]
    public void FifthLightOutLightsTheForest()
    {
        Town town = LightsOut();
        // The last light out moves gamestate to 2 and lights the forest glow, with the second
        // altar's candle flames and lights off.
        Assert.Equal(2, town.manager.gamestate);
        Assert.True(town.manager.forestGlow.activeSelf);
        Assert.False(town.manager.candles2[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(town.manager.A2Lights.activeSelf);
    }

    [Fact]
    public void WoodsWaitForTheDarkThenTakeThePlayerIn()
    {
        Town town = Started();
        // 680 frames reach the woods while the town is still lit, and E there only gets a refusal.
        town.Hold(KeyCode.D, 680);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("The woods are too bright to enter yet.", town.Screen()["dialogue"]);
        // A new town with all five lights out: 100 frames to the woods' edge start the strum, and
        // 100 more reach the woods, which now call.
        town = LightsOut();
        town.Hold(KeyCode.D, 100);
        Assert.True(town.manager.strum.isPlaying);
        town.Hold(KeyCode.D, 100);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("The town is dark now. The woods are calling.", town.Screen()["dialogue"]);
        town.Hold(KeyCode.Return, 1);
        Assert.Same(town.manager.woodspath, town.player.playerPath);
        Assert.Equal("It is quiet between the trees.", town.Screen()["dialogue"]);
        Talk(town);
        // With the talk over, gamestate is 3 and only walking right is offered.
        Assert.Equal(3, town.manager.gamestate);
        Assert.Equal("[D] [Right Arrow Key] walk", town.Screen()["prompt"]);
        town.Hold(KeyCode.D, 10);
        // The player enters the woods path at t = 9.92, so ten frames of D at 0.01 each leave
        // 9.82.
        Assert.Equal(9.82f, town.player.currentt, 2);
    }

    [Fact]
    public void LeftIsRefusedInTheWoods()
    {
        Town town = InWoods();
        float scale = town.player.transform.localScale.x;
        town.Hold(KeyCode.A, 10);
        // Left leaves t at 9.92 and the facing unchanged.
        Assert.Equal(9.92f, town.player.currentt, 2);
        Assert.Equal(scale, town.player.transform.localScale.x);
    }

    [Fact]
    public void EndAltarPoursFadesAndLoadsTheNextScene()
    {
        Town town = InWoods();
        // 180 frames along the woods reach the end altar, which speaks before any key is pressed.
        town.Hold(KeyCode.D, 180);
        Assert.Equal("An altar, half hidden by roots.", town.Screen()["dialogue"]);
        Talk(town);
        Assert.Equal("[E] enter Abandoned Altar", town.Screen()["prompt"]);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("EndCam", town.Screen()["camera"]);
        town.Hold(KeyCode.A, 40);
        Assert.True(town.endAltar.hasPoured);
        // 1500 idle frames after the pour bring the fade to full while the scene name is still
        // empty; 300 more bring the load of the next scene.
        town.Wait(1500);
        Assert.True(town.manager.fadeout.color.a >= 1);
        Assert.Equal("", town.scene);
        town.Wait(300);
        Assert.Equal("Equaboreal", town.scene);
    }

    [Fact]
    public void QPlaysTheThoughtForTheStateAndPlace()
    {
        Town town = Started();
        // Q shows a thought picked by gamestate and place: one line at the start, another inside
        // the rock shop.
        town.Hold(KeyCode.Q, 1);
        Assert.Equal("So many lights, and none of them mine.", town.Screen()["dialogue"]);
        Talk(town);
        town.Hold(KeyCode.D, 180);
        town.Hold(KeyCode.E, 1);
        Talk(town);
        town.Hold(KeyCode.Q, 1);
        Assert.Equal("The stones feel warm under my hand.", town.Screen()["dialogue"]);
    }

    [Fact]
    public void MachineryTalkFreesThePlayerAtItsEnd()
    {
        Town town = Started();
        // 880 frames reach the machines, 200 past the woods.
        town.Hold(KeyCode.D, 880);
        Assert.Equal("[E] look at machinery", town.Screen()["prompt"]);
        town.Hold(KeyCode.E, 1);
        Assert.Equal("Old machines, still humming in the cold.", town.Screen()["dialogue"]);
        Assert.True(town.player.freezeplayer);
        // Looking at the machines freezes the player with the interior ambience not playing; the
        // end of the talk frees the player.
        Assert.False(town.manager.interiorAmbient.isPlaying);
        Talk(town);
        Assert.False(town.player.freezeplayer);
    }

    [Fact]
    public void EscapeAsksToQuitAndEQuits()
    {
        Town town = Started();
        // Escape opens the quit question and a second Escape closes it.
        town.Hold(KeyCode.Escape, 1);
        Assert.StartsWith("Quit Game ?", town.Screen()["confirm"]);
        town.Hold(KeyCode.Escape, 1);
        Assert.Equal("", town.Screen()["confirm"]);
        town.Hold(KeyCode.D, 80);
        town.Hold(KeyCode.E, 1);
        // While the light shop's enter question is open, Escape clears it instead of asking to
        // quit.
        town.Hold(KeyCode.Escape, 1);
        Assert.Equal("", town.Screen()["confirm"]);
        town.Hold(KeyCode.Escape, 1);
        // Escape asks again, and E answers the quit question with yes.
        town.Hold(KeyCode.E, 1);
        Assert.True(town.quit);
    }
}
