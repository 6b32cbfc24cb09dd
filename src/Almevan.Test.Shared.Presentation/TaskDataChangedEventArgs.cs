/*
 * Event data carrying a TaskTypeModel in a property named Task. It is set by the second
 * constructor or the public setter; the empty constructor leaves it null.
 */
using System;
using System.Threading.Tasks;

namespace Almevan.Test.Shared.Presentation
{
    public class TaskDataChangedEventArgs : EventArgs
    {
        public TaskDataChangedEventArgs()
        {
        }

        public TaskDataChangedEventArgs(TaskTypeModel task)
        {
            Task = task;
        }

        public TaskTypeModel Task { get; set; }
    }
}
