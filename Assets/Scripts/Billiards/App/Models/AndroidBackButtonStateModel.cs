/*
 * Holds a single flag, true by default, exposed as IsActive through a plain get and set.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class AndroidBackButtonStateModel
   {
        private bool isActive = true;

        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
            }
        }
    }
}
