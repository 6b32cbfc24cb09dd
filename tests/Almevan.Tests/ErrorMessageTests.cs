using System;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// An error box, as every view shows a presenter's error (IBaseView.ShowError → FormUtil.ShowError → MessageUtil →
    /// the suite's MessageBox): its text is the error's message, with the exception where the error carries one for the user.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ErrorMessageTests
    {
        [Theory]
        [InlineData(ErrorType.User, false)]
        [InlineData(ErrorType.User, true)]
        [InlineData(ErrorType.Administrator, false)]
        [InlineData(ErrorType.Dialog, false)]
        public void ShowError_ShowsTheMessageOfTheError(ErrorType errorType, bool withException)
        {
            Exception exception = withException ? new InvalidOperationException("The file is used by another process.") : null;

            using (var watcher = new DialogWatcher(form => false))
            {
                FormUtil.ShowError(null, new ErrorMessage(errorType, "Save profile", "The profile could not be saved.", exception));

                string box = Assert.Single(watcher.Closed);
                Assert.StartsWith("Save profile: ", box);
                Assert.Contains("The profile could not be saved.", box);
                if (withException)
                {
                    Assert.Contains("The file is used by another process.", box);
                }
            }
        }
    }
}
