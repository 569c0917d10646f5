/*
 * Builds a StrangeIoC MVCS context whose bindings come from a list of configurators, each mapping
 * its part in list order, and hands the finished context to a caller-supplied callback on launch.
 */
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Context
{
    /// <summary>
    /// A context whose bindings come from configurators, applied in list order; the start callback then
    /// gets the built context.
    /// </summary>
    public class ConfigurableMVCSContext : MVCSContext
    {
        private readonly Action<ConfigurableMVCSContext> onStart;
        private readonly List<AbstractContextConfigurator> configurators;

        public ConfigurableMVCSContext(MonoBehaviour view, Action<ConfigurableMVCSContext> onStart, List<AbstractContextConfigurator> configurators) : base(view, false)
        {
            // Both fields are set before Start() below, because the binding mapping that Start
            // runs reads the configurator list.
            this.onStart = onStart;
            this.configurators = configurators;
            Start();
        }

        protected override void mapBindings()
        {
            foreach (var configurator in configurators)
            {
                configurator.MapBindings(this);
            }
        }

        public override void Launch()
        {
            // With no callback, launching does nothing.
            if (onStart != null)
            {
                onStart(this);
            }
        }
    }
}
