/*
 * Carries an invitation from an opponent. FromJSON builds it from a JSON object, and ToString
 * summarises it with its opponent, invitation and location ids.
 */
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Notifications
{
	public class InviteFromOponentNotification : INotification
	{
		public InviteFromOponentNotification ()
		{
		}

		public int OponentId { get; set; }

		public string OpponentUID { get; set; }

		public string OpponentName { get; set; }

		public string OpponentImgUrl { get; set; }

		public string InvitationId { get; set; }

		public string LocationId { get; set; }

		public override string ToString()
		{
			return string.Format("[InviteFromOponentNotification: OponentId={0}, InvitationId={1}, LocationId={2}]", OponentId, InvitationId, LocationId);
		}

		public static InviteFromOponentNotification FromJSON(JSON data)
		{
			// The numeric opponent id is read as a float and truncated to int. LocationId is not
			// read here and stays null.
			InviteFromOponentNotification notification = new InviteFromOponentNotification {
				OponentId = (int)data ["oponent_id"].n,
				OpponentUID = data ["opponent_uid"].str,
				OpponentName = data ["opponent_name"].str,
				OpponentImgUrl = data ["opponent_img_url"].str,
				InvitationId = data ["invitation_id"].str
			};
			return notification;
		}
	}
}
