// Small working replacement for the TaskManager library (outside code, not in the repository): a Task runs a
// coroutine for a plain class, which cannot start one itself, on a runner object of its own in the engine.
using System.Collections;
using UnityEngine;

namespace TaskManager
{
    public class Task
    {
        private readonly IEnumerator _routine;
        private TaskRunner _runner;

        private Task(IEnumerator routine)
        {
            _routine = routine;
        }

        /// <summary>A task for the routine; it starts at once when autoStart is true.</summary>
        public static Task CreateTask(IEnumerator routine, bool autoStart)
        {
            var task = new Task(routine);
            if (autoStart)
                task.Start();
            return task;
        }

        /// <summary>Runs the routine to its first yield now, then on through the engine's frames.</summary>
        public void Start()
        {
            if (_runner != null)
                return;
            _runner = TaskRunner.Instance;
            _runner.StartCoroutine(_routine);
        }

        /// <summary>Ends the routine where it waits; it does not resume.</summary>
        public void Stop()
        {
            if (_runner != null)
                _runner.StopCoroutine(_routine);
        }

        /// <summary>The object whose behaviour runs every task's coroutine.</summary>
        private class TaskRunner : MonoBehaviour
        {
            private static TaskRunner _instance;

            internal static TaskRunner Instance
            {
                get
                {
                    // A runner destroyed with the scene is made again.
                    if (_instance == null)
                        _instance = new GameObject("TaskManager").AddComponent<TaskRunner>();
                    return _instance;
                }
            }
        }
    }
}
