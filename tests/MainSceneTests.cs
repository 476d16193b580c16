/*
 * Plays the main scene through the host's command interpreter and checks the game's reactions:
 * tutorial dialogue, poo and cleaning, brushing, feeding, moving bunnies between cages, breeding
 * and the cage gauges. Each test starts its own run from the base class, finds scene objects by
 * name and sends text commands such as click, drag and wait. It then polls with Until where timing
 * depends on the simulation. Two helpers read parsed label text and cage controllers, and CleanPoo
 * waits until a poo is clickable before clicking it.
 */
using System.Linq;
using Bunnies;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main scene (1) as the host builds it, driven by the host's commands: with the tutorial, as the demo is
    /// saved, or as in the editor without it (the bunnies placed in the cages), each test from a fresh run.
    /// </summary>
    [Collection("Engine")]
    public class MainSceneTests : MainSceneRun
    {
        /// <summary>
        /// GetParsedText returns the label without its rich-text tags, so asserts compare the plain
        /// words shown.
        /// </summary>
        private static new string Text(string name) => Find<TMP_Text>(name).GetParsedText();
        private static CageController Cage(string name) => Find<CageController>(name);

        /// <summary>
        /// Clicks the cage's first poo once no bunny stands over it (a click there would pick the bunny up), as a
        /// player waits for the bunny to walk off.
        /// </summary>
        private static void CleanPoo(CageController cage)
        {
            GameObject poo = cage.PoosHolder.Cast<Transform>().First().gameObject;
            // Waits up to 30 s until the collider found on the MouseInteract layer at the poo's
            // position belongs to a poo, meaning no bunny collider is reported there instead.
            Until(() => Physics2D.OverlapPoint(poo.transform.position, LayerMask.GetMask("MouseInteract")).GetComponentInParent<Bunnies.Poo.PooController>() != null, 30f);
            Program.Execute("click " + cage.name + "Poos/Poo(Clone)");
        }

        [Fact]
        public void StartButtonLoadsMainSceneWithMusicAndTheTutorialTypesItsLines()
        {
            Program.Start("0", persistentPath);
            Program.Execute("wait 2");
            Program.Execute("click StartButton");
            Assert.Equal("Main", Engine.ActiveScene);
            Until(() => Text("DialogueText").Length > 0, 3f);
            TMP_Text text = Find<TMP_Text>("DialogueText");
            // Fewer visible characters than the label holds means the line is still being typed,
            // not shown all at once.
            Assert.InRange(text.maxVisibleCharacters, 0, text.textInfo.characterCount - 1);
            Assert.True(Find<AudioSource>("MusicPlayer(Clone)").isPlaying);
            // The block over the cages and the toolbox takes the click while the dialogue talks.
            Program.Execute("click ToolboxTab");
            Assert.False(Find<Transform>("TabPanel").Find("ToolboxPanel").gameObject.activeInHierarchy);

            PassLine();
            PassLine();
            // After two passed lines the tutorial puts one bunny in the top centre cage within 2
            // s.
            Until(() => Cage("TopCenterCage").BunniesList.Count == 1, 2f);
            Assert.Equal("Moko", Text("TopCenterCageNameTag"));
            // The current line is kept so the click on the raycast block can be shown to advance
            // the dialogue.
            string yelling = Text("DialogueText");
            Program.Execute("wait 2");
            Program.Execute("click RaycastBlock");
            Program.Execute("wait 0.2");
            Assert.NotEqual(yelling, Text("DialogueText"));
        }

        [Fact]
        public void BunniesPooOverTimeAndAClickCleansAPoo()
        {
            StartMain(false);
            CageController[] cages = { Cage("TopLeftCage"), Cage("TopRightCage") };
            // Pooing is timed by the simulation, so the test polls up to 90 s for either of the
            // two cages to get a poo.
            Until(() => cages.Any(c => c.PoosCounter > 0), 90f);
            CageController dirty = cages.First(c => c.PoosCounter > 0);
            // The short wait lets each bunny's dirtiness score catch up with the cage's poo count
            // before they are compared.
            Program.Execute("wait 0.1");
            Assert.All(dirty.BunniesList, b => Assert.Equal(dirty.PoosCounter, b.BunnyHygieneController.CageDirtinessScore));

            GameObject poo = dirty.PoosHolder.Cast<Transform>().First().gameObject;
            CleanPoo(dirty);
            // Unity's == reports a destroyed object as null, which is how the clicked poo is shown
            // to be gone.
            Assert.True(poo == null);
            // The counter must drop with the object, matching the poos still under the holder.
            Assert.Equal(dirty.PoosHolder.Cast<Transform>().Count(), dirty.PoosCounter);
        }

        [Fact]
        public void ABrushedBunnyShowsItsHappyReactWhileBrushedAndIsSadAgainAfter()
        {
            StartMain(false);
            BunnyController moko = Find<BunnyController>("Moko/Moko");
            GameObject happyReact = moko.BunnyVisualsReferencesHolder.BunnyReactsReferencesHolder.Happy;
            // Happiness is set low so the bunny starts sad and the brushing visibly changes its
            // emotion.
            moko.BunnyHappinessController.SetHappiness(0.1f);
            Program.Execute("click ToolboxTab");

            Program.Execute("drag Brush Moko 2");
            Assert.Equal(Emotion.Happy, moko.BunnyEmotionController.CurrentEmotion);
            Assert.True(happyReact.activeInHierarchy);

            Program.Execute("wait 3");
            // Two seconds of brushing raise happiness from 0.1 to somewhere between 0.15 and 0.3,
            // and once the brush is gone the face turns sad again.
            Assert.InRange(moko.BunnyHappinessController.HappinessScore, 0.15f, 0.3f);
            Assert.Equal(Emotion.Sad, moko.BunnyEmotionController.CurrentEmotion);
            Assert.False(happyReact.activeInHierarchy);
            Assert.StartsWith("Sadface", moko.BunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite.name);

            // Escape pressed while brushing ends the drag, and the brush's sparkles with it.
            int frames = 0;
            // OnDragAction runs each drag frame; ++frames == 60 is true only on the 60th, so
            // Escape reads as held for that one frame and released after.
            Find<Inventory.DragAndDrop.ItemDragHandler>("Brush").OnDragAction += () => Input.SetKey(KeyCode.Escape, ++frames == 60);
            Program.Execute("drag Brush Moko 2");
            // Escape is cleared in case the drag ended before the 60th frame, so no later input
            // sees it held.
            Input.SetKey(KeyCode.Escape, false);
            Assert.False(Host.Pointer.Find("Brush").GetComponentInChildren<ParticleSystem>().isPlaying);
        }

        [Fact]
        public void ABunnyWalksToTheFoodInItsCageAndEatsItEvenWhenPickedUpOnTheWay()
        {
            StartMain(false);
            BunnyController moko = Find<BunnyController>("Moko/Moko");
            Program.Execute("drag Hay TopLeftCage");
            Program.Execute("wait 0.5");
            // Half a second after the hay lands the bunny is still on its way and not yet eating.
            Assert.False(moko.BunnyFeedingController.IsEating);

            // Put down where it was, out of the food's reach.
            Program.Execute("drag Moko Moko/MouseInteract");
            Until(() => moko.BunnyFeedingController.IsEating, 5f);
        }

        [Fact]
        public void ABunnyDraggedIntoAnotherCageMovesThereAndElsewhereGoesBack()
        {
            StartMain(false);
            BunnyController moko = Find<BunnyController>("Moko/Moko");

            Program.Execute("drag Moko TopCenterCage");
            Program.Execute("wait 0.2");
            // A drop on another cage rehomes the bunny: new cage controller, new parent holder and
            // name tag. The old cage is left with a single bunny.
            Assert.Same(Cage("TopCenterCage"), moko.CageController);
            Assert.Equal("TopCenterCageBunnies", moko.BunnyRootTransform.parent.name);
            Assert.Equal("Moko", Text("TopCenterCageNameTag"));
            Assert.Single(Cage("TopLeftCage").BunniesList);

            // Dropping on something that is not a cage, here the camera handle, leaves the bunny
            // in the cage it had.
            Program.Execute("drag Moko BunniesCameraHandle");
            Program.Execute("wait 0.2");
            Assert.Same(Cage("TopCenterCage"), moko.CageController);
            Assert.Equal("TopCenterCageBunnies", moko.BunnyRootTransform.parent.name);
        }

        [Fact]
        public void TwoAdultsBreedBehindTheCurtainAndTheBabyTakesGenesFromBoth()
        {
            StartMain(false);
            CageController cage = Cage("TopLeftCage");
            BunnyController moko = Find<BunnyController>("Moko/Moko"), cachou = Find<BunnyController>("Cachou/Cachou");
            GameObject drape = Find<Transform>("TopLeftCageCurtain").Find("TopLeftCageCurtainDrape").gameObject;
            bool curtain = false;
            // curtain |= keeps a sighting of the drape shown during reproduction even after it
            // hides. The wait ends only when that was seen and a third bunny has appeared, within
            // 150 s.
            Until(() => (curtain |= cage.IsReproductionHappening && drape.activeInHierarchy) && cage.BunniesList.Count > 2, 150f);
            Until(() => !cage.IsReproductionHappening, 5f);

            Assert.False(drape.activeInHierarchy);
            BunnyController baby = cage.BunniesList.First(b => !b.IsAdult);
            var head = baby.BunnyGeneticsController.Genome.HeadShapeGene.AllelesPair;
            var alleles = new[] { head.LeftAllele, head.RightAllele };
            foreach (BunnyController parent in new[] { moko, cachou })
            {
                var pair = parent.BunnyGeneticsController.Genome.HeadShapeGene.AllelesPair;
                // Each parent must have passed on at least one of its head-shape alleles to the
                // baby.
                Assert.Contains(alleles, a => a == pair.LeftAllele || a == pair.RightAllele);
            }
            // A baby is drawn at 0.7 of full scale, compared to three decimals.
            Assert.Equal(0.7f, baby.BunnyVisualsReferencesHolder.BunnyScaleGroup.localScale.x, 3);
        }

        [Fact]
        public void CageGaugesFollowTheBunniesHungerAndHappiness()
        {
            StartMain(false);
            BunnyController azur = Find<BunnyController>("Azur/Azur");
            Assert.Equal(1f, Fill("TopRightCageHappiness"));
            Assert.Equal(1f, Fill("TopRightCageHunger"));

            Program.Execute("wait 20");

            float hunger = azur.BunnyHungerController.HungerScore;
            // After 20 s hunger has grown to between 0.04 and 0.07, and the hunger gauge fills to
            // 1 minus that score.
            Assert.InRange(hunger, 0.04f, 0.07f);
            Assert.Equal(1f - hunger, Fill("TopRightCageHunger"), 2);
            // Happiness from 0.95 up shows as a full gauge; below, as it is.
            Assert.Equal(0.956f, azur.BunnyHappinessController.HappinessScore, 3);
            Assert.Equal(1f, Fill("TopRightCageHappiness"));
            Assert.Equal("Full", Find<UnityEngine.UI.Image>("TopRightCageHungerGaugeForeground").sprite.name);
            Assert.Equal(Emotion.None, azur.BunnyEmotionController.CurrentEmotion);
            CageController both = Cage("TopLeftCage");
            // A cage with several bunnies fills its hunger gauge to 1 minus their mean hunger.
            float average = both.BunniesList.Average(b => b.BunnyHungerController.HungerScore);
            Assert.Equal(1f - average, Fill("TopLeftCageHunger"), 2);

            Program.Execute("wait 20");
            // Below 0.95 the happiness gauge shows the score itself; from 0.956 to 0.916 over 20 s
            // is a base drain of 0.002 per second.
            Assert.Equal(0.916f, azur.BunnyHappinessController.HappinessScore, 3);
            Assert.Equal(0.916f, Fill("TopRightCageHappiness"), 3);

            // Thirty poos disgust the bunny: happiness drains at 2.25 times the base.
            for (int i = 0; i < 30; i++) Cage("TopRightCage").IncreasePoosCounter();
            Program.Execute("wait 10");
            // Traced: 0.002 × 2.25 × 10 s = 0.045, and 0.916 − 0.045 = 0.871.
            Assert.Equal(0.871f, azur.BunnyHappinessController.HappinessScore, 3);
        }
    }
}
