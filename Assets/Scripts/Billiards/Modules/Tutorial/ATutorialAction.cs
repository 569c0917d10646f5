/*
 * Base for tutorial steps: Perform starts the step, and subclasses report the outcome by calling
 * Finished or Failed with themselves without a null check, so the caller must assign these first.
 */
using System;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public abstract class ATutorialAction : ITutorialAction
    {
        public virtual Action<ITutorialAction> Failed { get; set; }

        public virtual Action<ITutorialAction> Finished { get; set; }

        public abstract void Perform();
    }
}
