/*
 * Event data for the SQLQueryTaskDetailModel from this same namespace, written fully qualified in
 * both the constructor and the property. Building it with the empty constructor leaves the model
 * null until the public setter assigns it.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class SQLQueryTaskDetailDataChangedEventArgs : EventArgs
    {
        public SQLQueryTaskDetailDataChangedEventArgs()
        {
        }

        public SQLQueryTaskDetailDataChangedEventArgs(Almevan.Test.Shared.Presentation.SQLQueryTaskDetailModel sQLQueryTaskDetail)
        {
            SQLQueryTaskDetail = sQLQueryTaskDetail;
        }

        public Almevan.Test.Shared.Presentation.SQLQueryTaskDetailModel SQLQueryTaskDetail { get; set; }
    }
}
