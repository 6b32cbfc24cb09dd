/*
 * Shows two texts side by side with their differences marked. DisplayData runs
 * DiffUtil.CompareStrings on the model's two texts at the model's level and walks the resulting
 * entries. It cuts each text into segments tagged as normal, modified, or present on one side
 * only. The two segment lists go to the view's two result panes, together with the set of part
 * types the panes should recognise. RegisterView only stores the view and resource manager, so
 * nothing is shown until DisplayData is called; there are no view handlers to detach.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class DiffControlPresenter : PresenterBase
    {
        #region Fields

        private IDiffControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Methods

        public void RegisterView(IDiffControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                }
            }
            catch
            {
            }
        }

        #region Controls events

        /// <summary>
        /// A null model leaves the view unchanged. Errors, including calls made before
        /// RegisterView, are passed to ManageException.
        /// </summary>
        public void DisplayData(DiffModel data)
        {
            try
            {
                if (data != null)
                {
                    var res = DiffUtil.CompareStrings(data.Text1, data.Text2, data.Level);

                    // The same full set of part types goes to both panes. It includes Sign, which
                    // no segment built here uses.
                    List<StringPartType> stringPartTypes = new List<StringPartType>
                    {
                        StringPartType.Sign,
                        StringPartType.Normal,
                        StringPartType.Modified,
                        StringPartType.SourceDifferent,
                        StringPartType.DestinationDifferent
                    };

                    List<StringPart> col1 = new List<StringPart>();
                    List<StringPart> col2 = new List<StringPart>();

                    // Match and Replace entries add a segment to both columns. SourceAdded adds
                    // only to the first column and DestinationAdded only to the second, so the
                    // columns can hold different numbers of segments. For example, a SourceAdded
                    // entry with SourceIndex 3 and Length 2 adds Text1 characters 3 and 4 to
                    // column 1 only. Any other status adds nothing.
                    foreach (DiffResultEntry item in res)
                    {
                        switch (item.Status)
                        {
                            case DiffResultEntryStatus.Match:
                                {
                                    col1.Add(new StringPart(SubString(data.Text1, item.SourceIndex, item.Length), StringPartType.Normal));
                                    col2.Add(new StringPart(SubString(data.Text2, item.DestinationIndex, item.Length), StringPartType.Normal));
                                }
                                break;

                            case DiffResultEntryStatus.Replace:
                                {
                                    col1.Add(new StringPart(SubString(data.Text1, item.SourceIndex, item.Length), StringPartType.Modified));
                                    col2.Add(new StringPart(SubString(data.Text2, item.DestinationIndex, item.Length), StringPartType.Modified));
                                }
                                break;

                            case DiffResultEntryStatus.SourceAdded:
                                {
                                    col1.Add(new StringPart(SubString(data.Text1, item.SourceIndex, item.Length), StringPartType.SourceDifferent));
                                }
                                break;

                            case DiffResultEntryStatus.DestinationAdded:
                                {
                                    col2.Add(new StringPart(SubString(data.Text2, item.DestinationIndex, item.Length), StringPartType.DestinationDifferent));
                                }
                                break;
                        }
                    }

                    _view.Title1 = data.Title1;
                    _view.Title2 = data.Title2;
                    _view.WriteResult1(col1, stringPartTypes);
                    _view.WriteResult2(col2, stringPartTypes);
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns an empty string instead of throwing when the source is null or empty, the start
        /// is negative, the length is zero or less, or the range runs past the end. For example,
        /// with "hello", start 3 and length 2 it returns "lo". With length 3 it returns "", because
        /// 3 + 3 = 6 exceeds 5.
        /// </summary>
        private string SubString(string source, int indexStart, int length)
        {
            try
            {
                if (!string.IsNullOrEmpty(source) &&
                    indexStart >= 0 &&
                    length > 0 &&
                    source.Length >= (indexStart + length))
                {
                    return source.Substring(indexStart, length);
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }

            return string.Empty;
        }

        #endregion

        #endregion
    }
}
