/*
 * Result-screen and multiplayer-table components, each a StrangeBehaviour that gets its models and
 * signals by injection. The result-screen buttons compare the player's gamechips with the table
 * cost: with enough chips they go to matching or send a rematch request, and otherwise they
 * dispatch a not-enough-chips signal. The rematch button and the chat bubble controller both
 * listen to the opponent-left and opponent-requested-rematch signals. The two Update controllers
 * limit how often the cue alpha and the white-ball position are sent through TableService.
 * MultiplayerTableController connects on Start, polls messages every frame and disconnects when
 * destroyed, which a state change back to lobby or matching triggers.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.QuickOffer;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using PoolPhysics.Balls;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    /// <summary>
    /// Disables the Button on this object if the player cannot pay for the table. The check runs
    /// only once, at Start, so chips gained later do not re-enable it.
    /// </summary>
    public class LowCashResultsButtonDisabler : StrangeBehaviour
    {
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }


        protected override void Start()
        {
            base.Start();

            // The comparison is strict, so owning exactly the cost keeps the button enabled. This
            // matches the >= checks in the controllers below: with a cost of 500, 499 chips
            // disable it and 500 do not.
            if (PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value < TableConnectionModel.TableConfig.Cost)
            {
                GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Sends the player to matchmaking when they can pay the table cost, and otherwise raises the
    /// not-enough-chips signal with the shortfall data.
    /// </summary>
    public class NextOpponentButtonController : StrangeBehaviour
    {
        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public NotHaveEnoughtGCSignal NotHaveEnoughtGCSignal { get; set; }

        public void OnClick()
        {
            if (PlayerHasEnoughGamechips())
            {
                ProceedToNextMatch();
            }
            else
            {
                ProceedToQuickGamechipsOffer();
            }
        }

        bool PlayerHasEnoughGamechips()
        {
            // Gamechips converts implicitly to long here, while the offer path reads its Value
            // property.
            long playerGamechips = PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips;
            int tableCost = TableConnectionModel.TableConfig.Cost;
            return playerGamechips >= tableCost;
        }

        void ProceedToNextMatch()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        }

        void ProceedToQuickGamechipsOffer()
        {
            NotEnoughResourcesVO voData = new NotEnoughResourcesVO();
            voData.ownedValue = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value;
            voData.requiredValue = TableConnectionModel.TableConfig.Cost;
            voData.currency = CurrencyType.GAMECHIPS;
            // Listeners receive the owned and required amounts, for example 300 owned and 500
            // required, along with the currency type.
            NotHaveEnoughtGCSignal.Dispatch(voData);
        }
    }

    /// <summary>
    /// Shows or hides this object at Start depending on whether the table is ranked. With the
    /// defaults it is visible only in ranked games.
    /// </summary>
    public class NonRankedMatchResultsController : StrangeBehaviour
    {
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }

        public bool visibleInNonRankedMatch;
        public bool visibleInRankedMatch = true;

        protected override void Start()
        {
            base.Start();
            gameObject.SetActive(ShouldBeVisible());
        }
        bool ShouldBeVisible()
        {
            // All four cases: ranked uses visibleInRankedMatch, non-ranked uses
            // visibleInNonRankedMatch. The other flag is ignored in each case.
            return (TableConnectionModel.IsRankedGame && visibleInRankedMatch) || (!TableConnectionModel.IsRankedGame && visibleInNonRankedMatch);
        }
    }

    /// <summary>
    /// Builds the player's or the opponent's cue model, chosen by IsPlayer, as a child of this
    /// object for the results screen.
    /// </summary>
    public class PlayerResultsCueController : StrangeBehaviour
    {
        [Inject] public TableModel TableModel { get; set; }
        [Inject] public CueFactory CueFactory { get; set; }
        public bool IsPlayer;
        protected override void Start()
        {
            SetCueImage();
        }
        private void SetCueImage()
        {
            string cueID = IsPlayer ? TableModel.PlayerCueID : TableModel.OpponentCueID;
            GameObject cueGameObject = CueFactory.CreateCue(cueID);
            // If the factory returns no object for the ID, nothing is shown and no layer change
            // happens.
            if (cueGameObject == null) return;

            // Passing false keeps the cue's local position, rotation and scale relative to this
            // object instead of its world placement.
            cueGameObject.transform.SetParent(gameObject.transform, false);

            // zmien layer na UI , bo inaczej jesli nie teleportujemy sie do catmode, tylko wchodzimy z poziomu najywniejszego 
            // gracza bezposrednio do top scores (ktore jest wewnatrz result screen 3D) to obiekt CUE zostanie narysowany 
            // na scenie i bedzie nakladal sie na obiekt banera i jego tekstura

            Transform[] ts = cueGameObject.GetComponentsInChildren<Transform>(true);

            // The true argument includes inactive children, so every part of the cue moves to the
            // UI layer, including parts that are hidden now.
            foreach (Transform t in ts)
            {
                if (t != null && t.gameObject != null)
                {
                    t.gameObject.layer = LayerMask.NameToLayer("UI");
                }
            }
        }
    }

    /// <summary>
    /// Rematch button that blinks while a rematch is pending and exposes IsActive as a notifiable
    /// flag. IsActive is cleared after the player's own request, after the opponent leaves, and
    /// after a successful rematch.
    /// </summary>
    public class RematchButton : StrangeBehaviour, IButtonActive
    {
        [Inject] public RematchRequestedSignal RematchRequestedSignal { get; set; }
        [Inject] public OpponentLeftTableSignal OpponentLeftTableSignal { get; set; }
        [Inject] public RematchSuccededSignal RematchSuccededSignal { get; set; }
        [Inject] public OpponentRequestedRematchSignal OpponentRequestedRematchSignal { get; set; }
        [Inject] public GameResultsModel GameResultsModel { get; set; }
        [Inject] public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        [Inject] public TableConnectionModel TableConnectionModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public NotHaveEnoughtGCSignal NotHaveEnoughtGCSignal { get; set; }

        public NotifiableValue<bool> IsActive { get; set; }
        Tween tweenAlpha;
        bool rematchDeclared;

        public RematchButton()
        {
            // IsActive exists before injection and starts true, so readers see an enabled button
            // until one of the handlers clears it.
            IsActive = new NotifiableValue<bool>(true);
        }

        /// <summary>
        /// Runs after injection, so the signal properties are set when the listeners are added.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            OpponentLeftTableSignal.AddListener(OnOpponentLeftTable);
            RematchSuccededSignal.AddListener(OnRematchSucceded);
            OpponentRequestedRematchSignal.AddListener(OnOpponentRequestedRematch);
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The null checks cover a component destroyed before injection filled the signals.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (OpponentLeftTableSignal != null)
            {
                OpponentLeftTableSignal.RemoveListener(OnOpponentLeftTable);
            }

            if (RematchSuccededSignal != null)
            {
                RematchSuccededSignal.RemoveListener(OnRematchSucceded);
            }

            if (OpponentRequestedRematchSignal != null)
            {
                OpponentRequestedRematchSignal.RemoveListener(OnOpponentRequestedRematch);
            }

            // The blink tween loops forever, so it must be killed here or it would keep running
            // after the button is gone.
            if (tweenAlpha != null) tweenAlpha.Kill();
        }

        public void OnClick()
        {
            if (PlayerHasEnoughGamechips())
            {
                ProceedToRematch();
            }
            else
            {
                ProceedToQuickGamechipsOffer();
            }
        }

        bool PlayerHasEnoughGamechips()
        {
            long playerGamechips = PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips;
            int tableCost = TableConnectionModel.TableConfig.Cost;
            return playerGamechips >= tableCost;
        }

        /// <summary>
        /// Sound and request go first, then the button is deactivated and starts blinking while it
        /// waits for the opponent.
        /// </summary>
        void ProceedToRematch()
        {
            PlayButtonClickSoundSignal.Dispatch();
            RematchRequestedSignal.Dispatch();

            IsActive.Value = false;
            PlayBlink();
        }

        void ProceedToQuickGamechipsOffer()
        {
            NotEnoughResourcesVO voData = new NotEnoughResourcesVO();
            voData.ownedValue = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value;
            voData.requiredValue = TableConnectionModel.TableConfig.Cost;
            voData.currency = CurrencyType.GAMECHIPS;
            NotHaveEnoughtGCSignal.Dispatch(voData);
        }

        /// <summary>
        /// The == null check uses Unity's overloaded equality. It returns early when the component
        /// has already been destroyed but this delegate is still called.
        /// </summary>
        public void OnOpponentLeftTable()
        {
            if (this == null) return;

            IsActive.Value = false;
            StopBlink();
        }

        /// <summary>
        /// Blinks to signal the opponent's request but leaves IsActive unchanged, so the player can
        /// still click to accept.
        /// </summary>
        public void OnOpponentRequestedRematch()
        {
            if (this == null) return;

            rematchDeclared = true;
            PlayBlink();
        }

        public void OnRematchSucceded()
        {
            if (this == null) return;

            IsActive.Value = false;
            StopBlink();
        }

        /// <summary>
        /// Fades alpha to 0.5 over 0.5 s and back again, yoyo and endlessly. Each call creates a
        /// new tween and only the latest one is stored in tweenAlpha. Every tween is tagged with
        /// the Image as its target.
        /// </summary>
        void PlayBlink()
        {
            Image buttonImage = GetComponent<Image>();
            tweenAlpha =
                DOTween.ToAlpha(() => buttonImage.color, x => buttonImage.color = x, 0.5f, 0.5f)
                    .SetTarget(buttonImage).SetLoops(-1, LoopType.Yoyo);
        }

        void StopBlink()
        {
            Image buttonImage = GetComponent<Image>();
            // Killing by target stops every tween tagged with this Image, including any earlier
            // blink no longer held in tweenAlpha.
            if (tweenAlpha != null)
            {
                DOTween.Kill(buttonImage, false);
            }
            // The three-argument Color sets alpha to 1, so the button ends fully opaque grey,
            // about 0.63 on each channel.
            buttonImage.color = new Color(161f/255, 161f/255, 161f/255);
        }
    }

    /// <summary>
    /// Chat bubble view: it starts at half scale and transparent, and animates in and out over 0.3
    /// s.
    /// </summary>
    public class ResultsChatBubble : StrangeBehaviour
    {
        [SerializeField] VocabularyTextSetter textField;
        [SerializeField] CanvasGroup canvasGroup;

        protected override void Start()
        {
            base.Start();

            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            canvasGroup.alpha = 0;
        }

        protected override void OnDestroy()
        {
            // Kills tweens targeting the canvas group, which are the fades started by Show and
            // Hide.
            canvasGroup.DOKill();

            base.OnDestroy();
        }

        public void Show()
        {
            canvasGroup.DOFade(1, 0.3f);
            // Fade and bounce scale run together. Hide reverses both back to the starting alpha
            // and scale.
            transform.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
        }

        public void Hide()
        {
            canvasGroup.DOFade(0, 0.3f);
            transform.DOScale(0.5f, 0.3f).SetEase(Ease.InBounce);
        }

        public void SetText(string text)
        {
            // The string goes to the setter's IDS property, so callers pass a vocabulary key
            // rather than display text.
            textField.IDS = text;
        }
    }

    /// <summary>
    /// Shows the sibling chat bubble with a fixed message key when the opponent requests a rematch
    /// or leaves. It subscribes in Start, after the view is fetched.
    /// </summary>
    public class ResultsChatBubbleController : StrangeBehaviour
    {
        [Inject] public OpponentLeftTableSignal OpponentLeftTableSignal { get; set; }
        [Inject] public OpponentRequestedRematchSignal OpponentRequestedRematchSignal { get; set; }

        ResultsChatBubble view;

        protected override void Start()
        {
            base.Start();
            view = GetComponent<ResultsChatBubble>();

            OpponentLeftTableSignal.AddListener(OnOpponentLeftTable);
            OpponentRequestedRematchSignal.AddListener(OnOpponentRequestedRematch);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Unsubscribes without the null checks RematchButton uses, so injection must have
            // completed before this object is destroyed.
            OpponentLeftTableSignal.RemoveListener(OnOpponentLeftTable);
            OpponentRequestedRematchSignal.RemoveListener(OnOpponentRequestedRematch);
        }

        void OnOpponentRequestedRematch()
        {
            view.Show();
            view.SetText("IDS_REMATCH_DECLARATION");
        }

        void OnOpponentLeftTable()
        {
            view.Show();
            view.SetText("IDS_CHAT_MSG_LEAVE");
        }
    }

    /// <summary>
    /// Shows the table's RealPrize once, at Start, through the serialized counter.
    /// </summary>
    public class ResultsPrize : StrangeBehaviour
    {
        [SerializeField] CounterValueChanger ValueChanger;
        [Inject] public TableModel TableModel { get; set; }

        protected override void Start()
        {
            base.Start();

            // The value is read once. Later changes to TableConfig are not shown.
            ValueChanger.SetValue(TableModel.TableConfig.Value.RealPrize);
        }
    }
}
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
    /// <summary>
    /// While the table is in the Move state and input is enabled, sends the cue alpha at most once
    /// every delayTime seconds, and only when it changed since the last send.
    /// </summary>
    public class UpdateAlphaController : StrangeBehaviour
    {
        public float delayTime = 0.33f;
        
        [Inject] public TableService TableService { get; set; }
        [Inject] public InputEnabledModel InputEnabledModel { get; set; }
        [Inject] public TableModel TableModel { get; set; }
        [Inject] public GameplayCueModel CueModel { get; set; }

        float delay;
        double lastSend;

        protected override void Start()
        {
            base.Start();
            InputEnabledModel.InputEnabled += onInputChange;
        }

        protected override void OnDestroy()
        {
            InputEnabledModel.InputEnabled -= onInputChange;
            base.OnDestroy();
        }

        /// <summary>
        /// Any input toggle restarts the countdown. Setting lastSend to -1 makes the next due check
        /// send any alpha other than -1, even one equal to the last value sent.
        /// </summary>
        void onInputChange(InputEnabledModel model)
        {
            delay = delayTime;
            lastSend = -1;
        }

        void Update()
        {
            if (TableModel.TableState != TableStates.Move)
                return;

            if (InputEnabledModel.IsEnabled == false)
                return;

            // At 60 fps and 0.33 s, about 20 frames pass before a send is due. If alpha has not
            // changed, delay keeps falling below zero, so the next change is sent on the very next
            // frame.
            delay -= Time.deltaTime;
            if (delay <= 0 && lastSend != CueModel.Alpha)
            {
                delay = delayTime;
                SendCueAlpha();
                lastSend = CueModel.Alpha;
            }
        }

        void SendCueAlpha()
        {
            TableService.SendCueAlpha();
        }
    }
    /// <summary>
    /// While it is this player's turn and the white ball is being dragged, sends its position every
    /// delayTime seconds. It also sends once when a drag ends, so the final resting spot reaches
    /// the server.
    /// </summary>
    public class UpdateWhiteBallController : StrangeBehaviour
    {
        public float delayTime = 0.33f;
        float delay;

        [Inject] public TableModel TableModel { get; set; }
        [Inject] public TableService TableService { get; set; }
        [Inject] public InputEnabledModel InputEnabledModel { get; set; }
        [Inject] public DragModel DragModel { get; set; }
        [Inject] public PhysicsEngine PhysicsEngine { get; set; }

        protected override void Start()
        {
            base.Start();
            DragModel.CanDrag.ValueChanged += onCanDragWhiteBallChanged;
            DragModel.IsBallBeingDragged.ValueChanged += onBallBeingDraggedChanged;
        }

        protected override void OnDestroy()
        {
            DragModel.CanDrag.ValueChanged -= onCanDragWhiteBallChanged;
            DragModel.IsBallBeingDragged.ValueChanged -= onBallBeingDraggedChanged;
            base.OnDestroy();
        }

        void onBallBeingDraggedChanged()
        {
            // Fires on every change of the drag flag. Only the change to false, on this player's
            // turn, sends a position.
            if (DragModel.IsBallBeingDragged.Value == false && TableModel.IsMyTurn())
            {
                SendWhiteBallPosition();
            }
        }

        void onCanDragWhiteBallChanged()
        {
            // The countdown is reset only when dragging becomes allowed. Later drags within the
            // same permission continue from whatever delay is left.
            if (DragModel.CanDrag.Value)
            {
                delay = delayTime;
            }
        }

        void Update()
        {
            // IsBallBeingDragged is used directly as a bool here through implicit conversion.
            if (TableModel.IsMyTurn() && DragModel.IsBallBeingDragged)
            {
                delay -= Time.deltaTime;
                if (delay <= 0)
                {
                    delay = delayTime;
                    SendWhiteBallPosition();
                }
            }
        }

        void SendWhiteBallPosition()
        {
            // First throws InvalidOperationException if the physics engine has no white ball.
            BallModel whiteBall = PhysicsEngine.Balls.First(x => x.BallType == BallType.WHITE);
            // The payload is a JSON object whose Ball key holds the white ball's serialized model.
            JSON specificBallModel = new JSON();
            specificBallModel["Ball"] = whiteBall.Model.Serialize();
            TableService.SendBallPosition(specificBallModel.ToString(false));
        }
    }
}
namespace Assets.Scripts.Billiards.Modules.Table
{
    /// <summary>
    /// Before spawning, swaps the PoolSpawnerNew prefab for an override when the current mode is
    /// switched off. TRAINING with SinglePlayer false uses SinglePlayerOverride, and
    /// CONNECTING_TO_TABLE with MultiPlayer false uses MultiPlayerOverride. Any other state keeps
    /// the prefab as it is.
    /// </summary>
    public class MultiplayerSelector : StrangeBehaviour, IBeforSpawner
    {
        [Inject] public AppStateModel AppStateModel { get; set; }

        [SerializeField] GameObject SinglePlayerOverride;
        [SerializeField] GameObject MultiPlayerOverride;

        [SerializeField] bool SinglePlayer = true;
        [SerializeField] bool MultiPlayer = true;

        public void Apply()
        {
            // Requires a PoolSpawnerNew on the same object. The state checks only reassign its
            // prefab.
            PoolSpawnerNew p = GetComponent<PoolSpawnerNew>();

            if(AppStateModel.FSM.CurrentState == AppStates.TRAINING && SinglePlayer == false)
            {
                p.PrefabToInstantiate = SinglePlayerOverride;
            }

            if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE && MultiPlayer == false)
            {
                p.PrefabToInstantiate = MultiPlayerOverride;
            }
        }
    }

    /// <summary>
    /// Owns the table connection for the life of this object: it connects on Start, polls each
    /// frame, and disconnects and restores screen sleep on destroy.
    /// </summary>
    public class MultiplayerTableController : StrangeBehaviour
    {
        [Inject] public FirstNotificationModel FirstNotificationModel { get; set; }
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }
        [Inject] public PlayerGamestateModel GamestateModel { get; set; }
        [Inject] public GamestateConnectionModel ConnectionModel { get; set; }
        [Inject] public TableService TableService { get; set; }
        [Inject] public TableModel TableModel { get; set; }
        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public PrepareEndGameSummarySignal PrepareToShowEndGameSummarySignal { get; set; }
        [Inject] public FailReconnectingToTableSignal FailReconnectingToTableSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            // Subscribes before connecting so that the GO_BACK transition ConnectToTable can
            // trigger is already observed.
            AppStateModel.FSM.StateChanged += OnStateChanged;

            ConnectToTable();
            // Keeps the screen awake during the match. OnDestroy restores the system setting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // Entering GAME_RESULTS asks for the end-game summary. The same transition never
            // destroys the table, because CanBackToLobby requires leaving CONNECTING_TO_TABLE.
            if (e.CurrentState == AppStates.GAME_RESULTS)
            {
                PrepareToShowEndGameSummarySignal.Dispatch();
            }

            if (CanBackToLobby(e))
            {
                // Destroying the object runs OnDestroy, which is what disconnects from the table.
                Destroy(gameObject);
            }
        }

        bool CanBackToLobby(FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // The table is torn down only when leaving CONNECTING_TO_TABLE for a matching, lobby
            // or login state. Any other transition keeps the connection.
            if (e.PreviousState != AppStates.CONNECTING_TO_TABLE)
            {
                return false;
            }

            if (e.CurrentState == AppStates.MATCHING_PLAYERS)
            {
                return true;
            }

            if (e.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                return true;
            }

            if (e.CurrentState == AppStates.MAIN_LOBBY)
            {
                return true;
            }

            if (e.CurrentState == AppStates.LOGIN)
            {
                return true;
            }

            return false;
        }

        protected override void OnDestroy()
        {
            // One last poll follows Disconnect, since Update no longer runs once the object is
            // destroyed.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            TableService.Disconnect();
            TableService.PollMessages();
            AppStateModel.FSM.StateChanged -= OnStateChanged;

            base.OnDestroy();
        }

        void ConnectToTable()
        {
            // With no table location the app goes back, and the failure signal follows 2 s later.
            // The delayed call is not linked to this object, so it still fires if the object is
            // destroyed in the meantime.
            if (TableConnectionModel.Location == string.Empty)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
                DOVirtual.DelayedCall(2, () =>
                {
                    FailReconnectingToTableSignal.Dispatch();
                });
            }
            else
            {
                TableService.Connect(ConnectionModel.host, ConnectionModel.ports, GamestateModel.PlayerSocialModel.ID, TableConnectionModel.Location, ConnectionModel.sid, 2);
            }
        }

        /// <summary>
        /// Messages are polled from the main thread once per frame, so their handlers run during
        /// Update.
        /// </summary>
        public void Update()
        {
            TableService.PollMessages();
        }
    }
}

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    /// <summary>
    /// Holds references to the four timed buttons of the in-game notification.
    /// </summary>
    public class InGameNotificationController : StrangeBehaviour
    {
        public TimedButton ContinueButton;
        public TimedButton PassButton;
        public TimedButton RepeatButton;
        public TimedButton NominateButton;
    }
}

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    /// <summary>
    /// Flashes "Your Turn" or "Opponent's Turn" each time the turn owner changes, and once shortly
    /// after Start.
    /// </summary>
    public class NewTableNotificationController : StrangeBehaviour
    {
        [SerializeField] Text textToAnimate;
        [Inject] public TableModel TableModel { get; set; }

        protected override void Start()
        {
            base.Start();
            TableModel.PlayerTurnID.ParametrizedValueChanged += onValueChanged;

            // A zero-delay call defers the first display to a later tween update instead of
            // running it inside Start.
            DOVirtual.DelayedCall(0, () =>
            {
                onValueChanged(TableModel.PlayerTurnID);
            });
        }

        void onValueChanged(NotifiableValue<int> obj)
        {
            if (TableModel.IsMyTurn())
            {
                textToAnimate.text = "Your Turn";
            }
            else
            {
                textToAnimate.text = "Opponent's Turn";
            }

            // Fades in over 0.3 s, holds for 0.7 s and fades out over 0.3 s, 1.3 s in total. A
            // turn change during a running sequence starts another sequence on the same text.
            var animation = DOTween.Sequence();
            animation.Append(textToAnimate.DOFade(1, 0.3f));
            animation.AppendInterval(0.7f);
            animation.Append(textToAnimate.DOFade(0, 0.3f));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            TableModel.PlayerTurnID.ParametrizedValueChanged -= onValueChanged;
        }
    }
}

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    /// <summary>
    /// Maps notification enum values to message ID strings. These are enum names by default, with
    /// one override.
    /// </summary>
    public static class NotificationTypesHelper
    {
        static Dictionary<NotificationTypes, string> typeToNameMapping;

        static NotificationTypesHelper()
        {
            typeToNameMapping = new Dictionary<NotificationTypes, string>();
            foreach (NotificationTypes type in Enum.GetValues(typeof (NotificationTypes)))
            {
                // Each value maps to its own enum name. Enum values that share a number share one
                // entry, named by Enum.GetName.
                typeToNameMapping[type] = Enum.GetName(typeof (NotificationTypes), type);
            }
            // Set after the loop so it replaces the default name, mapping this timeout ending to
            // the same ID as B8_EVENT_GAME_END.
            typeToNameMapping[NotificationTypes.B_EVENT_GAME_END_3_TIMEOUTS] = "B8_EVENT_GAME_END";
        }

        /// <summary>
        /// Extension method that returns string.Empty for values not in the map, such as an integer
        /// cast to the enum without a defined member.
        /// </summary>
        public static string MessageIDS(this NotificationTypes type)
        {
            if (typeToNameMapping.ContainsKey(type))
            {
                return typeToNameMapping[type];
            }
            return string.Empty;
        }
    }
}
