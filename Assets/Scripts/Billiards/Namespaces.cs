// Namespaces of the lobby's area that files of the game name in a using but none of whose classes
// they call; declared here so those usings resolve.
namespace Assets.Scripts.Billiards.Model.Signals { }
namespace Assets.Scripts.Billiards.View.Components { }
namespace Assets.Scripts.Billiards.Components { }
namespace Assets.Scripts.Billiards.Core.Signals { }
namespace Assets.Scripts.Billiards.MainMenu.Currency.Signals { }
namespace Assets.Scripts.Billiards.General.Numbers { }
namespace Assets.Scripts.Billiards.Modules.DefaultAssets { }
namespace Assets.Scripts.Billiards.Modules.Friends.Signals { }
namespace Assets.Scripts.Billiards.Modules.GachaMachine { }
namespace Assets.Scripts.Billiards.Modules.Gameplay.Controllers { }
namespace Assets.Scripts.Billiards.Modules.Lobby.Services { }
namespace Assets.Scripts.Billiards.Modules.Lobby.Tutorials.Commands { }
namespace Assets.Scripts.Billiards.Modules.Lobby.Tutorials.Signals { }
namespace Assets.Scripts.Billiards.Modules.Rankings.Views { }
namespace Assets.Scripts.Billiards.Modules.Ruller { }
namespace Assets.Scripts.Billiards.Modules.Settings.Models { }
namespace Assets.Scripts.Billiards.Modules.Storage { }
namespace Assets.Scripts.Billiards.Modules.Tourneys.QuitTournament { }
