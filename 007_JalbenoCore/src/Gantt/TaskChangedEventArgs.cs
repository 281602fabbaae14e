/*
 * Event data that carries the project task which changed to subscribers.
 */
using System;
using Jalbeno.Core.Gantt;

namespace Jalbeno.Core.Gantt;


public class TaskChangedEventArgs : EventArgs
{

    public DataClasses.ProjectPlaning.ts_DataProjectTask Task { get; set; }

}
