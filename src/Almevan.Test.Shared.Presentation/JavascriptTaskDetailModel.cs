using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the javascript task detail.
    /// </summary>
    public class JavascriptTaskDetailModel : BaseTaskDetailModel<JavascriptTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JavascriptTaskDetailModel"/> class.
        /// </summary>
        public JavascriptTaskDetailModel(JavascriptTaskDefinition task, ScenarioSuiteDefinition scenarioSuite)
            : base(task, false, scenarioSuite)
        {
        }

        #endregion
    }
}
