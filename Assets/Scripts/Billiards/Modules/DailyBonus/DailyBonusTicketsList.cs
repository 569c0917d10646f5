using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	/// <summary>
	/// The ticket screen's tickets, one per day in day order, as laid out in the screen's prefab.
	/// </summary>
	public class DailyBonusTicketsList : MonoBehaviour
	{
		[SerializeField]
		List<GameObject> tickets = new List<GameObject>();

		public List<GameObject> Tickets
		{
			get { return tickets; }
		}
	}
}
