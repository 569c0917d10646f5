// The bonus-mode namespaces that WelcomeScreenContextConfig's usings name; none of their classes is used.
namespace Assets.Scripts.ActionPool.BonusMode.Signals { }
namespace Assets.Scripts.ActionPool.BonusMode.Strange.Commands { }
