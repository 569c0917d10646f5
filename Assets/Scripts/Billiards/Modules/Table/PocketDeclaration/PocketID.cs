/*
 * Holds a pocket's numeric ID, set in the inspector; it stays -1 until assigned.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
    internal class PocketID : StrangeBehaviour
    {
        public int Id = -1;
    }
}
