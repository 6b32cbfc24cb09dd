/*
 * Lays out and paints a label whose text is a list of parts, each drawn in the font and color
 * picked by its part type. Changing a font, a color, the wrap width, the control's Font or the
 * part collection calls UpdateLayout. UpdateLayout splits each part into newline, space and word
 * tokens, places them on lines and resizes the control. OnPaint then only draws the stored tokens
 * at their stored points. A new layout follows only changes to the collection itself, not edits
 * inside a part already in it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Label made of several <see cref="StringPart"/>s, each drawn with the font and color of its part type
    /// (normal, special 1, special 2), wrapped at <see cref="MaximumWidth"/>; its height follows its text.
    /// </summary>
    public class MultipartLabel : Control
    {
        #region Member Variables
        private readonly ObservableCollection<StringPart> _stringParts = new ObservableCollection<StringPart>();
        /// <summary>
        /// Cached result of UpdateLayout, one entry per drawn token: its text, font, color and
        /// top-left point. OnPaint reads it without measuring again.
        /// </summary>
        private readonly List<Tuple<string, Font, Color, Point>> _layout = new List<Tuple<string, Font, Color, Point>>();
        private Font _normalFont;
        private Font _special1Font;
        private Font _special2Font;
        private Color _normalColor = Color.Black;
        private Color _special1Color = Color.Black;
        private Color _special2Color = Color.Blue;
        private int _maximumWidth;
        #endregion

        #region Constructor

        /// <summary>
        /// Create an empty label.
        /// </summary>
        public MultipartLabel()
        {
            // UserPaint hands all drawing to OnPaint, ResizeRedraw repaints on every resize,
            // double buffering keeps the word-by-word drawing from flickering, and transparent
            // back colors are allowed.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            // Adding, removing, replacing or clearing parts rebuilds the layout at once.
            _stringParts.CollectionChanged += StringParts_CollectionChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The parts of the text, in order.
        /// </summary>
        public ObservableCollection<StringPart> StringParts
        {
            get { return _stringParts; }
        }

        public Font NormalFont
        {
            // An unset normal font follows the control's Font, which is why OnFontChanged lays the
            // text out again.
            get { return _normalFont ?? Font; }
            set { _normalFont = value; UpdateLayout(); }
        }

        public Font Special1Font
        {
            // An unset special font uses NormalFont, which in turn may fall back to the control's
            // Font.
            get { return _special1Font ?? NormalFont; }
            set { _special1Font = value; UpdateLayout(); }
        }

        public Font Special2Font
        {
            get { return _special2Font ?? NormalFont; }
            set { _special2Font = value; UpdateLayout(); }
        }

        public Color NormalColor
        {
            get { return _normalColor; }
            set { _normalColor = value; UpdateLayout(); }
        }

        public Color Special1Color
        {
            get { return _special1Color; }
            set { _special1Color = value; UpdateLayout(); }
        }

        public Color Special2Color
        {
            get { return _special2Color; }
            set { _special2Color = value; UpdateLayout(); }
        }

        /// <summary>
        /// Width at which the text wraps (0: no wrapping).
        /// </summary>
        public int MaximumWidth
        {
            get { return _maximumWidth; }
            set { _maximumWidth = value; UpdateLayout(); }
        }

        /// <summary>
        /// Gets/sets whether the label is the text of an information box (which gives it its width).
        /// </summary>
        public bool IsInInformationBox { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The hosting information box changed its size: wrap the text at the width left for it.
        /// </summary>
        public void infoBox_SizeChanged(int width)
        {
            // Negative widths are clamped to 0, which turns wrapping off instead of giving a
            // negative limit.
            MaximumWidth = Math.Max(0, width);
        }

        private Font GetFont(StringPartType partType)
        {
            // Special1 and SpecialType1 pick the same font, as do Special2 and SpecialType2; any
            // other type gets the normal font.
            switch (partType)
            {
                case StringPartType.Special1:
                case StringPartType.SpecialType1:
                    return Special1Font;
                case StringPartType.Special2:
                case StringPartType.SpecialType2:
                    return Special2Font;
                default:
                    return NormalFont;
            }
        }

        private Color GetColor(StringPartType partType)
        {
            // Same mapping as GetFont, so a part's font and its color always come from the same
            // slot.
            switch (partType)
            {
                case StringPartType.Special1:
                case StringPartType.SpecialType1:
                    return Special1Color;
                case StringPartType.Special2:
                case StringPartType.SpecialType2:
                    return Special2Color;
                default:
                    return NormalColor;
            }
        }

        /// <summary>
        /// Place the words of the parts on lines and size the control to them.
        /// </summary>
        private void UpdateLayout()
        {
            _layout.Clear();
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
            // With no maximum width the limit is int.MaxValue, so the wrap test below never fires
            // and only explicit newlines start new lines.
            int limit = _maximumWidth > 0 ? _maximumWidth : int.MaxValue;
            int x = 0;
            int y = 0;
            int lineHeight = 0;
            int width = 0;

            foreach (StringPart part in _stringParts)
            {
                // Null parts and parts without text add nothing and do not end the current line.
                if (part == null || string.IsNullOrEmpty(part.Text))
                {
                    continue;
                }

                Font font = GetFont(part.PartType);
                Color color = GetColor(part.PartType);
                // CRLF is first reduced to LF so it counts as one break. The pattern then yields a
                // lone newline, a run of other whitespace, or a run of non-whitespace, so spaces
                // keep their own measured width between words.
                foreach (Match match in Regex.Matches(part.Text.Replace("\r\n", "\n"), @"\n|[^\S\n]+|[^\s]+"))
                {
                    string word = match.Value;
                    if (word == "\n")
                    {
                        // Using at least the font height lets an empty line still move down: with
                        // a 15-pixel font, two newlines in a row advance y by 15 each time, even
                        // though the second line held no word.
                        y += Math.Max(lineHeight, font.Height);
                        x = 0;
                        lineHeight = 0;
                        continue;
                    }

                    // Measured with the same NoPadding and NoPrefix flags that OnPaint draws with,
                    // so placed widths match drawn widths and an ampersand is shown as is.
                    Size size = TextRenderer.MeasureText(word, font, new Size(int.MaxValue, int.MaxValue), flags);
                    // Only a non-blank word that would cross the limit starts a new line. With
                    // limit 100, x 80 and a word 30 wide, 110 > 100, so the word moves to x 0 on
                    // the next line. A word already at x 0 stays even if it is wider than the
                    // limit, and spaces never wrap.
                    if (x > 0 && x + size.Width > limit && !string.IsNullOrWhiteSpace(word))
                    {
                        y += lineHeight;
                        x = 0;
                        lineHeight = 0;
                    }
                    // Whitespace at the start of a line is dropped, so a wrapped line does not
                    // begin with the space that preceded the wrapped word.
                    if (x == 0 && string.IsNullOrWhiteSpace(word))
                    {
                        continue;
                    }

                    _layout.Add(Tuple.Create(word, font, color, new Point(x, y)));
                    x += size.Width;
                    lineHeight = Math.Max(lineHeight, size.Height);
                    width = Math.Max(width, x);
                }
            }

            int height = y + lineHeight;
            // When docked Top, Bottom or Fill the parent sets the width, so only the height
            // follows the text. Otherwise the width is the widest line end, capped at MaximumWidth
            // when one is set.
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom || Dock == DockStyle.Fill)
            {
                Height = height;
            }
            else
            {
                Size = new Size(_maximumWidth > 0 ? Math.Min(width, _maximumWidth) : width, height);
            }
            Invalidate();
        }

        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Tuple<string, Font, Color, Point> word in _layout)
            {
                TextRenderer.DrawText(e.Graphics, word.Item1, word.Item2, word.Item4, word.Item3, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateLayout();
        }

        #endregion

        #region Event Handling

        private void StringParts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateLayout();
        }

        #endregion
    }
}
