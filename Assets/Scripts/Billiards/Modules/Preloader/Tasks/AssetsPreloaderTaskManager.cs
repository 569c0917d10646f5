using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// Runs the preloader tasks group by group, in ascending sequence id: the tasks of one id run
    /// together, are injected just before they start, and the next group starts once all of them
    /// are done. OnComplete fires after the last group.
    /// </summary>
    public class AssetsPreloaderTaskManager
    {
        private readonly List<AbstractPreloaderTask> tasks = new List<AbstractPreloaderTask>();
        private Queue<List<AbstractPreloaderTask>> groups;
        private int unfinishedInGroup;

        public event EventHandler OnComplete;

        [Inject]
        [UsedImplicitly]
        public IInjector Injector { get; set; }

        /// <summary>
        /// Done tasks count whole, running ones by their own progress.
        /// </summary>
        public float Progress
        {
            get { return tasks.Count == 0 ? 1f : tasks.Sum(x => x.IsDone ? 1f : x.Progress) / tasks.Count; }
        }

        /// <summary>
        /// A task added without a sequence id runs in group 0, before sequence 1.
        /// </summary>
        public void AddTask<T>(int sequenceId = 0) where T : AbstractPreloaderTask, new()
        {
            tasks.Add(new T { LoadingSequenceId = sequenceId });
        }

        public void Start()
        {
            groups = new Queue<List<AbstractPreloaderTask>>(
                tasks.GroupBy(x => x.LoadingSequenceId).OrderBy(x => x.Key).Select(x => x.ToList()));
            StartNextGroup();
        }

        private void StartNextGroup()
        {
            if (groups.Count == 0)
            {
                if (OnComplete != null)
                {
                    OnComplete(this, EventArgs.Empty);
                }
                return;
            }

            var group = groups.Dequeue();
            unfinishedInGroup = group.Count;
            foreach (var task in group)
            {
                Injector.Inject(task);
                task.OnComplete += OnTaskComplete;
            }
            foreach (var task in group)
            {
                task.Start();
            }
        }

        private void OnTaskComplete(object sender, EventArgs e)
        {
            ((AbstractPreloaderTask)sender).OnComplete -= OnTaskComplete;
            if (--unfinishedInGroup == 0)
            {
                StartNextGroup();
            }
        }
    }
}
