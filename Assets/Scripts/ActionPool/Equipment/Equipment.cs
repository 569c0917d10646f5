// The equipment namespace that GachaContextConfig's using names; none of its classes is used.
namespace Assets.Scripts.ActionPool.Equipment { }
