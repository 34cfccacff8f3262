/*
 * Shows the steps of the current tutorial as pooled item widgets, one active at a time, and drives
 * a TutorialAction alongside them. Awake fetches the action for TutorialManager's current tutorial
 * and routes its completion to OnNextStep. Open then activates the UI, and Apply rebuilds one item
 * per TutorialStepTBL row. Progress lives in TutorialManager.CurrentTutorialSubIndex: Play reads
 * it, while OnNextStep, Hide and OnNextPlay advance it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialUI : UIBase {
    [SerializeField] private GameObjectPool pool = null;
    [SerializeField] private GameObject pool_parent = null;
    private TutorialAction action = null;
    public bool bHide = false;

    private int CurrentIndex = 0;
    private int CompleteCount = 0;

    public List<TutorialItemUI> ItemList = new List<TutorialItemUI>();

    public static TutorialUI Open(object ob, bool bPlay = true) {
        TutorialUI instance = MainUI.ActiveUI<TutorialUI>(UI.TutorialUI, new UIResc("Tutorial/TutorialUI"), true, false);
        if (instance != null)
            instance.Apply(ob, bPlay);

        return instance;
    }

    void Awake() {
        action = TutorialAction.Get(Singleton<TutorialManager>.Inst.CurrentTutorial, this);
        action.CompleteAction = OnNextStep;
    }

    void Apply(object ob, bool bPlay = true) {
        List<TutorialStepData> list = TutorialStepTBL.GetData(Singleton<TutorialManager>.Inst.CurrentTutorial);
        CurrentIndex = Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex;
        // Index of the last step; reaching it in OnNextStep finishes the tutorial. Five steps give
        // 4.
        CompleteCount = list.Count - 1;

        // Returning the old items to the pool before adding new ones keeps ItemList matched to the
        // rows, so a list index equals a step index.
        pool.Remove(pool_parent);
        ItemList.Clear();
        for (int i = 0; i < list.Count; i++) {
            GameObject item = pool.AddChild(pool_parent);
            ItemList.Add(item.GetComponent<TutorialItemUI>());

            TutorialItemUI itemUI = item.GetComponent<TutorialItemUI>();
            itemUI.Apply(list[i], this);
            itemUI.onNext = OnNextStep;
            itemUI.onAction = OnAction;
        }

        if (bPlay) {
            Play();
        }

        // The action receives the caller's object only after the items are built, so SetData runs
        // after Play when bPlay is true.
        action.SetData(ob);
    }

    public void Play() {
        ItemList[Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex].gameObject.SetActive(true);
        action.Resume();

        bHide = false;
    }

    void OnNextStep(int index) {
        ItemList[index].gameObject.SetActive(false);

        if (index == CompleteCount) {
            // An already-completed tutorial, or a set bCreate flag, ends here. Otherwise a
            // completion request is sent instead of ending.
            if (Singleton<TutorialManager>.Inst.IsComplete(Singleton<TutorialManager>.Inst.CurrentTutorial) || Singleton<TutorialManager>.Inst.bCreate) {
                OnReceiveComplete();
            } else {
                DataGlobalProtocol.OnSend_R_TUTORIAL_COMPLETE((int)Singleton<TutorialManager>.Inst.CurrentTutorial);                
            }
        } else {
            ItemList[(index + 1)].gameObject.SetActive(true);
        }
        
        // The index advances even past the last step, so after completion it equals the step
        // count.
        Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index + 1;
    }

    public void Hide(int index, bool bUpdate = true) {
        ItemList[index].gameObject.SetActive(false);
        bHide = true;

        if (bUpdate) {
            Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index + 1;
        } else {
            // With bUpdate false the index is not advanced, and the action is played for this step
            // instead.
            action.Play(index);
        }
    }

    public bool IsHide() {
        return bHide;
    }

    public void OnNextPlay() {
        for (int i = 0; i < ItemList.Count; i++) {
            if (ItemList[i].gameObject.activeSelf)
                ItemList[i].gameObject.SetActive(false);
        }

        Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex + 1;
        Play();
    }

    void OnAction(int index) {
        // Item actions are ignored while a previous action is still running.
        if (action.IsEnd()) {
            action.Play(index);
        }
    }

    void Update() {
        action.Update();
    }

    public void OnReceiveComplete() {
        Singleton<TutorialManager>.Inst.End(Singleton<TutorialManager>.Inst.CurrentTutorial, true);
    }

    public override void Init() {
        base.Init();
    }

    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        return true;
    }

    public void OnClose() {
        gameObject.SetActive(false);
    }
}
