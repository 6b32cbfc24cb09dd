/*
 * Event data that holds a CommandLineTaskDetailModel. Pass the model to the second constructor, or
 * build it empty and assign the public property later; until assigned, the model is null.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class CommandLineTaskDetailDataChangedEventArgs : EventArgs
    {
        public CommandLineTaskDetailDataChangedEventArgs()
        {
        }

        public CommandLineTaskDetailDataChangedEventArgs(CommandLineTaskDetailModel commandLineTaskDetail)
        {
            CommandLineTaskDetail = commandLineTaskDetail;
        }

        public CommandLineTaskDetailModel CommandLineTaskDetail { get; set; }
    }
}
