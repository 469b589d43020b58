/*
 * Tests for the intro videos, the contract, the quiz and small screen controls. Each test loads a
 * scene built with the GameTest helpers, calls the component's public methods or input and pointer
 * handlers, then advances frames to check timed effects. It asserts quest states, started Dialogue
 * System conversations, animator triggers and object activity.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// Jobs 15 to 18: intro videos, the contract, the quiz and the small screen controls.
public class ScreenTests : GameTest
{
    [Fact]
    public void IntroVideosPlayFromStreamingAssetsOnTheMainCamera()
    {
        // Entrance is registered so GM.ChangeScene later has a scene to load.
        Engine.AddScene("Entrance");
        Load("_Intro", () => { Room("Intro"); Add<VideoPlayer_Intro>("Intro"); });
        var intro = GameObject.Find("Intro").GetComponent<VideoPlayer_Intro>();
        // The VideoPlayer is on the Main Camera object and renders to the camera's near plane.
        var player = GameObject.Find("Main Camera").GetComponent<VideoPlayer>();
        Assert.Equal(VideoRenderMode.CameraNearPlane, player.renderMode);
        intro.PlayDoorstep();
        // The doorstep clip is read from the StreamingAssets folder by URL ending in
        // Doorstep1.mp4.
        Assert.EndsWith("StreamingAssets/Doorstep1.mp4", player.url);
        Assert.True(player.isPlaying);
        intro.RemoveDoorstep();
        Assert.False(player.isPlaying);
        intro.FinishIntro();
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Finish Intro"));
        GM.ChangeScene("Entrance");
        // After the scene change no VideoPlayer is left under the GM, and nothing logged starts
        // with "Error".
        Assert.Null(GM.GetComponentInChildren<VideoPlayer>());
        Assert.DoesNotContain(Engine.Logs, line => line.StartsWith("Error"));
    }

    [Fact]
    public void DraggingThePenAndPressingReturnSignsTheContract()
    {
        FeatherPen pen = null;
        Load("Contract", () =>
        {
            pen = Add<FeatherPen>("Pen");
            pen.gameObject.AddComponent<RectTransform>();
            pen.canvas = Add<Canvas>("Canvas");
            pen.canvas.gameObject.AddComponent<Animator>();
            pen.tip = Hidden("Tip");
            pen.nextTrigger = Add<DialogueSystemTrigger>("Next").gameObject;
            pen.nextTrigger.GetComponent<DialogueSystemTrigger>().conversation = "Contract/Signed";
        });
        // No pointerDrag is set, and the pen moves by exactly the delta (5, 7) while showing its
        // tip.
        var drag = new PointerEventData { delta = new Vector2(5f, 7f) };
        pen.OnBeginDrag(drag);
        pen.OnDrag(drag);
        Assert.True(pen.tip.activeSelf);
        Assert.Equal(new Vector2(5f, 7f), pen.GetComponent<RectTransform>().anchoredPosition);
        // Return after dragging signs the contract: one frame later the canvas gets FadeOut, "Sign
        // Contract" succeeds, and the next trigger's conversation starts.
        Engine.Press(KeyCode.Return);
        Engine.Frame();
        Assert.Contains("FadeOut", pen.canvas.GetComponent<Animator>().triggers);
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Sign Contract"));
        Assert.Equal(new[] { "Contract/Signed" }, DialogueSystemTrigger.startedConversations);
    }

    [Fact]
    public void TheQuizTakesAnswersAndClosesAfterThree()
    {
        QuizQuestion quiz = null;
        QuestionControls controls = null;
        Load("Quiz", () =>
        {
            quiz = Add<QuizQuestion>("Quiz");
            quiz.gameObject.AddComponent<Animator>();
            quiz.gameObject.AddComponent<Canvas>();
            quiz.submitButton = Add<Button>("Submit");
            quiz.submitButton.interactable = false;
            quiz.answer = Hidden("Answer");
            quiz.trigger = Add<DialogueSystemTrigger>("After Quiz");
            quiz.trigger.conversation = "Quiz/Done";
            controls = Add<QuestionControls>("Controls");
            controls.q1 = Add<Animator>("Q1").gameObject;
            controls.q2 = Add<Animator>("Q2").gameObject;
            controls.q3 = Add<Animator>("Q3").gameObject;
            foreach (var question in new[] { controls.q1, controls.q2, controls.q3 }) question.AddComponent<Button>();
            controls.contButton = Hidden("Continue");
        });
        // Choosing an answer via CheckToggles(2) makes the submit button interactable.
        quiz.CheckToggles(2);
        Assert.True(quiz.submitButton.interactable);
        quiz.SwitchOut();
        // Half a second after SwitchOut, the quiz canvas has sorting order 1.
        Engine.Frame(0.5f);
        Assert.Equal(1, quiz.GetComponent<Canvas>().sortingOrder);

        // Each of the three questions is clicked, answered and confirmed with Return. The continue
        // button stays hidden until all three are done.
        foreach (var click in new System.Action[] { controls.Q1Active, controls.Q2Active, controls.Q3Active })
        {
            Assert.False(controls.contButton.activeSelf);
            click();
            quiz.ShowAnswer();
            Assert.True(quiz.answer.activeSelf);
            Engine.Press(KeyCode.Return);
            Engine.Frame();
        }
        Assert.True(controls.contButton.activeSelf);
        // Each question's animator receives exactly one trigger, "Normal".
        Assert.All(new[] { controls.q1, controls.q2, controls.q3 }, q => Assert.Equal(new[] { "Normal" }, q.GetComponent<Animator>().triggers));

        // Time scale is zero here, yet the quiz still hides after the 0.5-second frame. CloseQuiz
        // also sets "Finish Quiz" to Success and starts Quiz/Done.
        Time.timeScale = 0f;
        quiz.CloseQuiz();
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Finish Quiz"));
        Assert.Equal(new[] { "Quiz/Done" }, DialogueSystemTrigger.startedConversations);
        Engine.Frame(0.5f);
        Assert.False(quiz.gameObject.activeSelf);
    }

    [Fact]
    public void SmallControlsCloseSwitchAndFlip()
    {
        // Contraption Scene is registered after six other scenes, and SwitchScenes must reach it.
        for (int i = 0; i < 6; i++) Engine.AddScene("Scene " + i);
        Engine.AddScene("Contraption Scene");
        Canvas empty = null, set = null;
        Load("Lobby", () =>
        {
            Room("Lobby");
            empty = Add<Canvas>("Empty Canvas");
            empty.gameObject.AddComponent<CanvasCameraFinder>();
            set = Add<Canvas>("Set Canvas");
            set.worldCamera = Add<Camera>("Other Camera");
            set.gameObject.AddComponent<CanvasCameraFinder>();
        });
        // CanvasCameraFinder fills an empty worldCamera with the main camera but leaves an already
        // set one alone.
        Assert.Same(Camera.main, empty.worldCamera);
        Assert.NotSame(Camera.main, set.worldCamera);

        var boot = Add<Boot_Manager>("Shop");
        boot.shopCanvas = new GameObject("Shop Canvas");
        boot.CloseWindow();
        // CloseWindow hides the shop canvas after about a second: it is still active at 0.9
        // seconds and hidden at 1.0.
        Engine.Frame(0.9f);
        Assert.True(boot.shopCanvas.activeSelf);
        Engine.Frame(0.1f);
        Assert.False(boot.shopCanvas.activeSelf);

        var remote = Add<RemoteButtons>("Remote");
        remote.canvasAnim = remote.gameObject.AddComponent<Animator>();
        // The first press leaves RemoteOut false and the second sets it true, so the flag
        // alternates with each press.
        remote.PressButton();
        Assert.False(remote.canvasAnim.GetBool("RemoteOut"));
        remote.PressButton();
        Assert.True(remote.canvasAnim.GetBool("RemoteOut"));

        GM.FSSwitch(true);
        Assert.True(Screen.fullScreen);

        Add<Contraption_SceneSwitch>("Switch").SwitchScenes();
        Engine.Frame();
        Assert.Equal("Contraption Scene", ActiveScene);
    }
}
