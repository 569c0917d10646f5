// Namespaces of the common code that files name in a using and take nothing from, and the short ones
// (Common.*, Game.Common.Shared, Billiards.*) that some files name likewise.
namespace Assets.Scripts.Common.Controllers.User.Models { }
namespace Assets.Scripts.Common.Debugging { }
namespace Assets.Scripts.Common.DependencyInjection { }
namespace Assets.Scripts.Common.LocalBalance.TextFormaters { }
namespace Assets.Scripts.Common.Managers { }
namespace Assets.Scripts.Common.Messages { }
namespace Assets.Scripts.Common.Models { }
namespace Assets.Scripts.Common.Modules.ActivitiesManager.Impl { }
namespace Assets.Scripts.Common.Modules.LanguageSettings.Model { }
namespace Assets.Scripts.Common.MVCS { }
namespace Assets.Scripts.Common.Notifications { }
namespace Assets.Scripts.Common.Resources { }
namespace Assets.Scripts.Common.Services.Localization { }
namespace Assets.Scripts.Common.Signals { }
namespace Assets.Scripts.Common.Utils { }
namespace Assets.Scripts.Common.Helpers.AppUpdout { }
namespace Assets.Scripts.Common.Helpers.BackendTime { }
namespace Assets.Scripts.Common.Helpers.ExtensionMethods { }
namespace Assets.Scripts.Velvet { }
namespace Common.Helpers { }
namespace Common.Shared { }
namespace Common.Vocabularies { }
namespace Game.Common.Shared { }
namespace Billiards.ActionPool.Models.PlayerModels { }
