// The choose-collectible models namespace that CollectibleItemNewIconController's using names; none of its classes is used.
namespace Assets.Scripts.ActionPool.ChooseCollectible.Models { }
