/*
 * Sets up the TurnVersus screen. Initialize activates the action UI, the TurnVersus play UI and
 * the batter, runner, pitcher and defender controls, calls SetActiveAll(false), then activates the
 * stadium display and time UI.
 */
using UnityEngine;
using Match;

    public class TurnVersusPlayModuleUI : ModuleUI
    {
        public TurnVersusPlayModuleUI() { sceneUI = null; }
        public TurnVersusPlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

        public GamePlaySceneUI sceneUI { get; protected set; }

        public override PlayModuleType GetModuleType() { return PlayModuleType.TurnVersus; }
        /// <summary>
        /// This matches the Single setup plus ActiveTurnVersusPlayUI. For this module type,
        /// GameLoadScene makes the client the main client and hands any team that is not the
        /// player's to the AI.
        /// </summary>
        public override bool Initialize()
        {
            this.sceneUI.ActiveGamePlayUI();
            this.sceneUI.ActiveActionPlayUI();
            this.sceneUI.ActiveTurnVersusPlayUI();
            this.sceneUI.ActiveBatterControl();
            this.sceneUI.ActiveRunnerControl();
            this.sceneUI.ActivePitcherControl();
            this.sceneUI.ActiveDefenderControl();
            this.sceneUI.SetActiveAll(false);
            this.sceneUI.ActiveStadiumDisplayUI();
            this.sceneUI.ActiveStadiumTimeUI();
            return (true);
        }
        /// <summary>
        /// Teardown clears the game state UI and passes false to SetActiveAll.
        /// </summary>
        public override void Destroy()
        {
            this.sceneUI.gameStateUI.Clear();
            this.sceneUI.SetActiveAll(false);
        }

        public override void OnEnter(StateType state) { this.sceneUI.OnEnter(state); }
        public override void OnUpdate(StateType state) { this.sceneUI.OnUpdate(state); }
        public override void OnExit(StateType state) { this.sceneUI.OnExit(state); }
        public override void OnModuleChanged(PlayModuleType module) { }

    }
