/*
 * Shows which of the seven balls in one side's group are still on the table. playerSocket picks
 * whether the local player's or the opponent's group in TableModel drives the bar. When that value
 * changes, the group is read as a BallType, the sockets are filled with the matching ball sprites,
 * and the bar is shown and then synced. Ball eliminations and imported ball positions resync the
 * bar from PhysicsEngine.Balls, and a rematch resets the group so the bar hides again.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common;
using Assets.Scripts.Billiards.Modules.Table.Model;
using PoolPhysics.Balls;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.BallsSlot
{
    class BallsLeftBarController : StrangeBehaviour
    {
		[Inject]
        public RematchSuccededSignal RematchSuccededSignal { get; set; }

		[Inject]
        public BallEliminatedSignal ballEliminated { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public BallsPositionImportedSignal ballsPositionImported { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

        [SerializeField]
		bool playerSocket;

		TextureRepository textureRepository;
		SocketsBarController socketBar;

		BallType ballType = BallType.None;

        protected override void Start()
        {
			base.Start();

            textureRepository = GetComponent<TextureRepository>();
			socketBar = GetComponent<SocketsBarController>();

			ballEliminated.AddListener(OnBallEliminated);
			ballsPositionImported.AddListener(UpdateBarView);
            RematchSuccededSignal.AddListener(onRematch);

			if (playerSocket)
			{
				TableModel.PlayerBalls.ValueChanged += showBarView;
			}
			else 
			{
				TableModel.OpponentBalls.ValueChanged += showBarView;
			}

			// The bar starts hidden until a group has been assigned.
			socketBar.setVisibilityOn(false);
        }

        void OnBallEliminated(int obj)
        {
            UpdateBarView();
        }

        protected override void OnDestroy()
        {
			base.OnDestroy();

            if (registeredWithContext)
            {
                ballEliminated.RemoveListener(OnBallEliminated);
                ballsPositionImported.RemoveListener(UpdateBarView);
                RematchSuccededSignal.RemoveListener(onRematch);

                if (playerSocket)
                {
                    TableModel.PlayerBalls.ValueChanged -= showBarView;
                }
                else
                {
                    TableModel.OpponentBalls.ValueChanged -= showBarView;
                }
            }
        }

        private void onRematch()
        {
            ballType = BallType.None;
            updateBallsLeftBar();
        }

		/// <summary>
		/// Displays initial texture fillings of the balls left bar.
		/// Also shows the bar - makes it visible.
		/// In case of need - updates the texture/sprite of the balls.
		/// </summary>
        void showBarView()
		{
            ballType = (BallType)(playerSocket ? TableModel.PlayerBalls : TableModel.OpponentBalls);
            initBallsLeftBar();
            // setVisibilityOn(true) enables every image in the bar, including sockets hidden
            // earlier, so updateBallsLeftBar runs after it to hide the right sockets again.
            socketBar.setVisibilityOn(true);
            updateBallsLeftBar();
		}

        void UpdateBarView()
        {
            updateBallsLeftBar();
        }

        void initBallsLeftBar()
        {
			int ballOffset = 0;

            switch (ballType)
			{
				// Spots cover ball IDs 1 to 7 and Stripes IDs 9 to 15. Sprites are looked up by
				// the ball number as text, e.g. socket 2 of Stripes gets sprite "11". Any other
				// type leaves the sockets as they are.
				case BallType.Spots: ballOffset = 1; break;
				case BallType.Stripes: ballOffset = 9; break;
				default: return;
			}

            for (int i = 0; i < 7; i++)
			{
				int spriteId = i + ballOffset;

				Sprite sprite = textureRepository.GetTextureByName(spriteId.ToString());
				socketBar.fillSocket(i, sprite);
            }
        }

        void hideBallsLeftBar()
        {
			socketBar.setVisibilityOn(false);
        }

        void updateBallsLeftBar()
		{
			int ballOffset = 0;

            switch (ballType)
			{
				case BallType.Spots: ballOffset = 1; break;
				case BallType.Stripes: ballOffset = 9; break;
                // With no group assigned, the bar is hidden instead of updated.
                default: 
					hideBallsLeftBar();
					return;
			}

			var count = 0;

			foreach (BallModel b in PhysicsEngine.Balls)
			{
				if (b.Id >= ballOffset && b.Id <= ballOffset + 6)
				{
					// A ball marked IsUnderTable has its socket hidden; any other ball in the
					// range has its socket shown.
					if (b.IsUnderTable)
					{
						count++;
						socketBar.hideSocket(parse_ball_id_to_array_index(b.Id));
					}
					else
					{
						socketBar.showSocket(parse_ball_id_to_array_index(b.Id));
					}
				}
			}
        }

		private int parse_ball_id_to_array_index(int ball_id) {
			// Maps a ball ID to its socket index: 1 to 7 become 0 to 6, and 9 to 15 also become 0
			// to 6, e.g. ball 12 goes to socket 3.
			if (ball_id <= 7) { return ball_id - 1; }
			return ball_id - 9;
		}
    }
}
