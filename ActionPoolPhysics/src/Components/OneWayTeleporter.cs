/*
 * Moves a ball whose centre enters an entrance area to a fixed exit point, then blocks further
 * teleports until a cooldown has run. Tick advances the cooldown only while Active, so a
 * deactivated teleporter that is on cooldown stays on cooldown. ApplyCollisionEffect checks the
 * cooldown before the ball's protections. It then sets the ball position to the exit, restarts the
 * cooldown and raises OnCollisionStay. The exit is not tested against the entrance, so an exit
 * placed inside the entrance would repeat the jump whenever the cooldown ends.
 */
using ActionPoolPhysics.Components.Parts;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics.Components {
    public class OneWayTeleporter : IIdentifiable, IJSONSerializable, IBallCollidable, IOnCollisionStay, ITickable, IActive {
        public IArea TeleportEntrance;
        public Vector2d TeleportExit;
        private Cooldown Cooldown;
        private EffectLayer EffectLayer;

        public uint Id { get; set; }
        public bool IsCollidable { get; set; }
        public event CollisionStay OnCollisionStay;
        public event ActiveChanged OnActiveChanged;

        public OneWayTeleporter(IArea teleportEntrance, Vector2d teleportExit, Cooldown cooldown, EffectLayer EffectLayer) {
            IsCollidable = true;
            TeleportEntrance = teleportEntrance;
            TeleportExit = teleportExit;
            Cooldown = cooldown;
            this.EffectLayer = EffectLayer;
        }

        private bool isActive = true;
        public bool Active {
            get { return isActive; }
            set {
                OnActiveChanged?.Invoke(value);
                isActive = value;
            }
        }

        public bool CollidesWithBall(Ball ball, out Vector2d cp, out Vector2d normal) {
            cp = Vector2d.zero;
            normal = Vector2d.zero;

            Vector2d p = ball.circle.Center;
            if (TeleportEntrance.ContainsPoint(ref p)) {
                return true;
            }
            return false;
        }

        public void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep) {
            // A protected ball arriving while the cooldown is ready neither teleports nor restarts
            // it; only an actual teleport resets the cooldown.
            if (Cooldown.IsOnCooldown()) {
                return;
            }
            if (EffectLayer.IsBallProtected(ball)) {
                return;
            }

            ball.Position = TeleportExit;
            Cooldown.Reset();
            OnCollisionStay?.Invoke(ball);
        }

        public void Tick() {
            if (Active) {
                Cooldown.Tick();
            }
        }

        public JSON Serialize() {
            // Written with the type name Teleporter, not the class name.
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("Teleporter"),
                ["Id"] = JSONSerializer.Serialize(Id),
                ["TeleportEntrance"] = TeleportEntrance.Serialize(),
                ["TeleportExit"] = JSONSerializer.Serialize(TeleportExit),
                ["Cooldown"] = Cooldown.Serialize(),
                ["EffectLayer"] = EffectLayer.Serialize(),
                ["IsCollidable"] = JSONSerializer.Serialize(IsCollidable)
            };
        }
    }
}
