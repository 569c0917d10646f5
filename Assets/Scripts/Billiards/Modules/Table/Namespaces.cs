// Namespaces of the table that files name in a using and take nothing from.
namespace Assets.Scripts.Billiards.Modules.Table.Beta { }
namespace Assets.Scripts.Billiards.Modules.Table.Rematch { }
