using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
	/// <summary>
	/// Whether the table's chat panel is open.
	/// </summary>
	public class ChatModel
	{
		public NotifiableValue<bool> IsOpened = new NotifiableValue<bool>(false);
	}
}
