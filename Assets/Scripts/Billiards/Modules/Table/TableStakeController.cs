/*
 * Writes the table's RealPrize into a UI text, reading it only once, at Start.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TableStakeController : StrangeBehaviour
    {
        [SerializeField] private Text text;
        [Inject] public TableModel TableModel { get; set; }

        protected override void Start()
        {
            base.Start();
            UpdatePrize();
        }

        private void UpdatePrize()
        {
            text.text = TableModel.TableConfig.Value.RealPrize.ToString();
        }
    }
}
