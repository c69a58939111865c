using System;
using System.Reflection;
using Assets.Scripts.Auth;
using Assets.Scripts.MVVM.Contexts;
using Slash.Unity.DataBind.Core.Data;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial;
using UltimateSurvival;
using Velnotia.Localization;
using Velnotia.UI;
using static SceneKit;
using static Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial.TutorialManager;

/// <summary>
/// The start scene's device sign-in gate; the game scene's daily reward window and tutorial. Context holders create the
/// contexts as Data Bind's ContextHolder does; views follow their properties and buttons call their commands,
/// as Data Bind's setters and command components would.
/// </summary>
public static class SceneDaily
{
    public const string GameScene = "LoadScene";

    /// <summary>Start scene: the sign-in context, its status, its error view with the retry button.</summary>
    public static void BuildSignIn()
    {
        var screen = new GameObject("SignInScreen", typeof(Canvas));
        var status = Text("AuthStatus", screen, "AuthSigningInKey".Localize());
        var error = Go("AuthError", screen.transform);
        Label("AuthErrorText", error.transform, "AuthErrorKey".Localize());
        var retry = Btn("AuthRetry", error.transform, "RetryKey").gameObject;
        Holder<AuthContext>(screen, auth =>
        {
            Bind<bool>(auth, "ShowError", v => { error.SetActive(v); status.SetActive(!v); });
            Command(retry, auth, "AuthCmd");
        });
    }

    /// <summary>Frames until the sign-in has loaded the game scene or shows its error (at most 2 s).</summary>
    public static void AwaitSignIn()
    {
        for (var i = 0; i < 60 && SceneManager.GetActiveScene().name != GameScene; i++)
        {
            var error = EngineLoop.Find("AuthError");
            if (error != null && error.activeSelf) return;
            EngineLoop.Frame();
        }
    }

    /// <summary>Game scene: the daily reward window, one tile per day, claim and double buttons, the error banner.</summary>
    public static void Build()
    {
        var window = new GameObject("DailyRewardWindow", typeof(Canvas));
        var canvas = window.GetComponent<Canvas>();
        Text("DailyTitle", window, "DailyRewardKey".Localize());
        var error = Text("DailyError", window, "NoVideoKey".Localize());
        var claim = Btn("DailyClaim", window.transform, "ClaimKey").gameObject;
        var twice = Btn("DailyDouble", window.transform, "DoubleKey").gameObject;
        Holder<DailyRewardContext>(window, daily =>
        {
            Bind<bool>(daily, "IsEnabled", v => canvas.enabled = v);
            // The window's close animation ends by calling OnAnimOver; here it ends at once.
            Bind<bool>(daily, "IsOpened", v => { if (!v) daily.OnAnimOver(); });
            Bind<bool>(daily, "ShowError", error.SetActive);
            Command(claim, daily, "ClaimCmd");
            Command(twice, daily, "DoubleCmd");
            var n = 0;
            foreach (var item in daily.RewardItems)
            {
                var tile = Text("DailyDay" + ++n, window, item.DayKey.Localize());
                var reward = Text("DailyDay" + n + "Reward", tile, "");
                var state = Text("DailyDay" + n + "State", tile, "");
                Bind<string>(item, "Count", v => reward.GetComponent<TextMeshProUGUI>().text = item.Id.Localize() + " " + v);
                Action states = () =>
                {
                    var key = item.WasClaimed ? "DailyReceivedKey" : item.IsClaimed ? "DailyClaimedKey" : item.IsCurrent ? "DailyTodayKey" : null;
                    state.SetActive(key != null);
                    state.GetComponent<TextMeshProUGUI>().text = key?.Localize();
                };
                Bind<bool>(item, "IsClaimed", v => states());
                Bind<bool>(item, "IsCurrent", v => states());
                Bind<bool>(item, "WasClaimed", v => states());
            }
        });
    }

    /// <summary>
    /// Game scene: the tutorial. Block 0 is the intro (start or skip); block 1 asks to look at a tree, then walks two
    /// events, each passed by holding a HUD button (the tool's, the interact one); block 2 says it is done.
    /// </summary>
    public static void BuildTutorial()
    {
        // The tutorial's windows are children of the manager, so ending the tutorial removes them with it.
        var manager = Go("Tutorial", null, typeof(Canvas)).AddComponent<TutorialManager>();
        var ui = manager.transform;
        var intro = Window<IntroTutorialWindow>("TutorialIntro", ui);
        Btn("TutorialStart", intro.transform, "TutorialStartKey", () => intro.OnClick(true));
        Btn("TutorialSkip", intro.transform, "TutorialSkipKey", () => intro.OnClick(false));
        var ok = Window<OkTutorialWindow>("TutorialOkWindow", ui);
        Btn("TutorialOk", ok.transform, "OkKey");
        var hint = Go("TutorialHint", ui).AddComponent<ButtonTutorialWindow>();
        Set(hint, "m_Text", Label("TutorialHintText", hint.transform));
        var attack = EngineLoop.Find("ToolButton").GetComponent<MobileButton>();
        var gather = EngineLoop.Find("InteractButton").GetComponent<MobileButton>();
        var tree = Go("TutorialTree", null, typeof(BoxCollider));
        tree.transform.position = new Vector3(2, 0, 2);
        tree.AddComponent<InteractableObject>();
        tree.SetActive(false);
        Set(manager, "m_Blocks", new[]
        {
            Block("TutorialIntroKey", intro),
            Block("TutorialTreeKey", ok, tree, Event("TutorialChopKey", attack, hint), Event("TutorialGatherKey", gather, hint)),
            Block("TutorialDoneKey", ok),
        });
    }

    private static T Window<T>(string name, Transform parent) where T : TutorialWindow
    {
        var window = Go(name, parent).AddComponent<T>();
        Set(window, "m_Text", Label(name + "Text", window.transform));
        return window;
    }

    private static TutorialBlock Block(string key, TutorialWindow window, GameObject obj = null, params TutorialEvent[] events)
    {
        return new TutorialBlock { m_Key = key, m_Window = window, m_Objects = obj != null ? new[] { obj } : new GameObject[0], m_Events = events };
    }

    private static TutorialEvent Event(string key, MobileButton button, TutorialEventWindow window)
    {
        return new TutorialEvent { m_EventKey = key, m_EventDuration = 1f, m_Button = button, m_EventWindow = window };
    }

    /// <summary>Creates the context when the holder wakes, then lets the views bind to it.</summary>
    private class ContextHolder : MonoBehaviour
    {
        public Func<Context> Create;
        public Action<Context> Views;
        public Context Context;

        private void Awake()
        {
            Context = Create();
            Views(Context);
        }
    }

    private static void Holder<T>(GameObject go, Action<T> views) where T : Context, new()
    {
        var holder = go.AddComponent<ContextHolder>();
        holder.Create = () => new T();
        holder.Views = c => views((T)c);
    }

    /// <summary>Follows the context's property Path (field pathProperty), starting with its current value.</summary>
    private static void Bind<T>(Context context, string path, Action<T> apply)
    {
        var field = context.GetType().GetField(char.ToLowerInvariant(path[0]) + path.Substring(1) + "Property",
            BindingFlags.Instance | BindingFlags.NonPublic);
        var property = (Property<T>)field.GetValue(context);
        property.ValueChanged += apply;
        apply(property.Value);
    }

    private static void Command(GameObject button, Context context, string method)
    {
        button.GetComponent<Button>().onClick.AddListener(() => context.GetType().GetMethod(method).Invoke(context, null));
    }

    private static GameObject Text(string name, GameObject parent, string text)
    {
        return Label(name, parent.transform, text).gameObject;
    }
}
