/*
 * Declares an abstract StrangeBehaviour base with no members of its own.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;


public abstract class AvatarModelLoader : StrangeBehaviour
{
}
