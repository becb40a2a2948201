/*
 * Builds the flyhb and flyhb2 scenes on one shared layout from FlyHBCanvas: a main camera turned
 * by GyroController, a Canvas, the hint panel and a 400×400 lock sight that carries an Animator.
 * FlyHB adds an award background, an open button, a tip and an award view, then wires all of them
 * into HongBaoLogicManager. FlyHB2 wires only the sight into HongBaoLogicManager2. Every field is
 * set inside Make's callback, so each logic component's Awake already sees it.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Camera.main turned by the device, and a screen-sized Canvas with the hint panel and the lock sight (lock area, lockGo, Animator).
    static RectTransform FlyHBCanvas(out RectTransform sight)
    {
        MainCamera().gameObject.AddComponent<GyroController>();
        RectTransform canvas = Canvas();
        Make<FlyHBHintPanel>("FlyHBHintPanel", null, canvas);
        sight = Make<RectTransform>("Lock", r => r.sizeDelta = new Vector2(400, 400), canvas);
        sight.gameObject.AddComponent<Animator>();
        return canvas;
    }

    static T Labelled<T>(string name, string text, Transform parent) where T : Component
    {
        T c = Make<T>(name, null, parent);
        Make<Text>("Text", t => t.text = text, c.transform);
        return c;
    }

    static void FlyHB()
    {
        // Declares both locals: sight is filled through the out parameter while canvas takes the
        // return value.
        RectTransform sight, canvas = FlyHBCanvas(out sight);
        GameObject bg = Stretched("AwardBG", canvas).gameObject;
        Button open = Labelled<Button>("Open", "开", canvas);
        GameObject tip = Labelled<RectTransform>("Tip", "转动手机寻找红包", canvas).gameObject;
        // The award view's children are made inside its own callback, before it activates, so its
        // Awake can already hook closeButton.
        FlyHB_award_view view = Make<FlyHB_award_view>("AwardView", v =>
        {
            v.awardGroup = Make<RectTransform>("Award", null, v.transform).gameObject;
            v.nameText = Make<Text>("Name", null, v.awardGroup.transform);
            v.infoText = Make<Text>("Info", null, v.awardGroup.transform);
            v.missGroup = Labelled<RectTransform>("Miss", "未中奖", v.transform).gameObject;
            v.closeButton = Labelled<Button>("Close", "关闭", v.transform);
        }, canvas);
        Make<HongBaoLogicManager>("HongBaoLogicManager", m =>
        {
            m.award_BG_Panel = bg;
            m.AwardPanel = view;
            m.awardConfig = Resources.Load<common_AwardConfig>("game/config/common_AwardConfig");
            m.uiAnimator = sight.GetComponent<Animator>();
            m.lockArea = sight;
            m.lockGo = sight.gameObject;
            m.openAwardBtn = open;
            m.uiTextTip = tip;
        });
    }

    static void FlyHB2()
    {
        RectTransform sight;
        FlyHBCanvas(out sight);
        Make<HongBaoLogicManager2>("HongBaoLogicManager2", m =>
        {
            m.uiAnimator = sight.GetComponent<Animator>();
            m.lockArea = sight;
            m.lockGo = sight.gameObject;
        });
    }
}
