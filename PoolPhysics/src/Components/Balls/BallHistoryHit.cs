namespace PoolPhysics.Components.Balls {
    /// <summary>
    /// One hit of a ball: what it hit, that part's id and the simulation step.
    /// </summary>
    public class BallHistoryHit : IJSONSerializable {
        public HitTargetTypes HitType { get; private set; }
        public uint TargetId { get; private set; }
        public uint Step { get; private set; }

        public BallHistoryHit(HitTargetTypes hitType, uint targetId, uint step) {
            HitType = hitType;
            TargetId = targetId;
            Step = step;
        }

        public JSON Serialize() {
            return new JSON {
                ["HitType"] = JSONSerializer.Serialize(HitType.ToString()),
                ["Id"] = JSONSerializer.Serialize(TargetId),
                ["Step"] = JSONSerializer.Serialize(Step)
            };
        }
    }
}
