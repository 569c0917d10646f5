/*
 * Asks the server for a rematch by sending the REMATCH id with an empty payload through the
 * injected message handler.
 */
namespace Assets.Scripts.Billiards.App.Services.RematchService
{
	public class RematchService : IRematchService
	{
		[Inject]
		public IMessageHandler MessageHandler { get; set; }

		public RematchService()
		{
		}
			
		public void Rematch()
		{
			MessageHandler.SendMessage(LogicMessage.REMATCH, string.Empty);
		}
	}
}
