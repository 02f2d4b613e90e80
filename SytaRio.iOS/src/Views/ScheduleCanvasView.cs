/*
 * Draws a timetable grid by hand: striped rows, a vertical trip line with one stop marker per row,
 * and the text of each schedule item at its row and column. Setting Schedule computes the row
 * count, column count and pixel size, resizes the frame and asks for a redraw, and Draw then reads
 * those values. The constructor adds the view to the given root view, pinned to all four edges. A
 * tap picks a row from its Y position and passes the matching item to RowSelectedCommand.
 */
using System.Collections.Generic;
using System.Linq;
using Cirrious.FluentLayouts.Touch;
using CoreGraphics;
using CoreText;
using Foundation;
using MvvmCross.Commands;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class ScheduleCanvasView : UIView
    {
        public MvxAsyncCommand<ScheduleItemViewModel> RowSelectedCommand { get; set; }

        /// <summary>
        /// Layout sizes in points. The marker column is 36 wide, column 0 after it is 214 wide,
        /// every later column is 88 wide and every row is 42 high.
        /// </summary>
        private float _markerColumnWidth = 36;
        private float _tripLineWidth = 5;
        private float _markerRadius = 9;
        private float _firstCellWidth = 214;
        private float _cellWidth = 88;
        private float _cellHeight = 42;
        private float _textLeftOffset = 8;
        private float _textTopOffset = 11;

        /// <summary>
        /// The Schedule setter derives these and every drawing method reads them. They stay zero
        /// until a non-empty schedule is set.
        /// </summary>
        private float _width;
        private float _height;
        private float _columnCount;
        private float _rowCount;

        private readonly UIView _rootView;
        private readonly UITapGestureRecognizer _viewTap;

        /// <summary>
        /// Four text styles: IsAfterNoon picks regular or bold, and IsSelected picks label colour
        /// or accent colour. All four share one word-wrapping paragraph style.
        /// </summary>
        private UIStringAttributes _textAttributes;
        private UIStringAttributes _textBoldAttributes;
        private UIStringAttributes _selectedTextAttributes;
        private UIStringAttributes _selectedTextBoldAttributes;

        public ScheduleCanvasView(UIView rootView)
        {
            _rootView = rootView;
            _rootView.AddSubview(this);
            _rootView.AddConstraints(
                this.AtLeftOf(_rootView),
                this.AtTopOf(_rootView),
                this.AtRightOf(_rootView),
                this.AtBottomOf(_rootView));


            var paragraphStyle = new NSMutableParagraphStyle
            {
                Alignment = UITextAlignment.Left,
                LineBreakMode = UILineBreakMode.WordWrap,
            };

            _textAttributes = new UIStringAttributes
            {
                ForegroundColor = UIColor.Label,
                Font = UIFont.SystemFontOfSize(17, UIFontWeight.Regular),
                ParagraphStyle = paragraphStyle
            };

            _textBoldAttributes = new UIStringAttributes
            {
                ForegroundColor = UIColor.Label,
                Font = UIFont.SystemFontOfSize(17, UIFontWeight.Bold),
                ParagraphStyle = paragraphStyle
            };

            _selectedTextAttributes = new UIStringAttributes
            {
                ForegroundColor = Theme.AccentColor,
                Font = UIFont.SystemFontOfSize(17, UIFontWeight.Regular),
                ParagraphStyle = paragraphStyle
            };

            _selectedTextBoldAttributes = new UIStringAttributes
            {
                ForegroundColor = Theme.AccentColor,
                Font = UIFont.SystemFontOfSize(17, UIFontWeight.Bold),
                ParagraphStyle = paragraphStyle
            };

            // The tapped row is Y divided by the cell height; at Y = 100 with height 42 that is
            // row 2. A tap below the grid gives a null item, and the command decides whether to
            // run. Before Schedule is set every tap gives a null item.
            _viewTap = new UITapGestureRecognizer(async (recognizer) =>
            {
                var point = recognizer.LocationInView(recognizer.View);
                var row = (int)(point.Y / _cellHeight);
                var item = Schedule?.FirstOrDefault(i => i.Row == row);

                // After the command completes, the view redraws so that selection changes appear.
                if (this.RowSelectedCommand?.CanExecute(item) == true)
                {
                    await this.RowSelectedCommand.ExecuteAsync(item);
                    this.SetNeedsDisplay();
                }
            });

            AddGestureRecognizer(_viewTap);
        }

        public override void Draw(CGRect rect)
        {
            base.Draw(rect);

            // The order matters: the background goes first, then the trip line and markers over
            // it, then the text on top.
            using (var context = UIGraphics.GetCurrentContext())
            {
                this.DrawStripedBackground(context);
                this.DrawStopMarkers(context);
                this.DrawTimetable();
            }
        }

        /// <summary>
        /// Even rows use the system background and odd rows light gray. Each rect is y plus one
        /// cell high, so it reaches below its own row, and the next row's fill paints over the
        /// overlap.
        /// </summary>
        private void DrawStripedBackground(CGContext context)
        {
            for (var row = 0; row < _rowCount; row++)
            {
                var y = _cellHeight * row;
                context.SetFillColor(row % 2 == 0 ? UIColor.SystemBackground.CGColor : Theme.LightLightGray.CGColor);
                context.FillRect(new CGRect(0, y, _width, y + _cellHeight));
            }
        }

        /// <summary>
        /// The line sits at x = 36/2 − 5/2 = 15.5 and is 5 wide. It starts at y = 21, the middle of
        /// the first row, and runs _height − 42, so it ends in the middle of the last row.
        /// </summary>
        private void DrawStopMarkers(CGContext context)
        {
            // Line
            var lineX = (_markerColumnWidth / 2) - (_tripLineWidth / 2);
            var lineY = (_cellHeight / 2);
            var lineHeight = _height - _cellHeight;
            context.SetFillColor(Theme.Gray.CGColor);
            context.FillRect(new CGRect(
                lineX,
                lineY,
                _tripLineWidth,
                lineHeight));

            // Markers
            var markerDiameter = _markerRadius * 2;
            // The first marker is an 18-point disc at x = 9, y = 12, and each later row moves down
            // 42. A white disc of 18 − 10 = 8 points, inset by 5, is drawn over it, which leaves a
            // ring 5 points wide.
            var markerX = (_markerColumnWidth / 2) - (_markerRadius);
            var markerY = (_cellHeight / 2) - (_markerRadius);
            var totalMarkerSize = markerDiameter - (_tripLineWidth * 2);

            for (var row = 0; row < _rowCount; row++)
            {
                // Darker border
                context.SetFillColor(this.Schedule.Any(j => j.Row == row && j.IsSelected) ? Theme.AccentColor.CGColor : Theme.DarkGray.CGColor);
                context.FillEllipseInRect(new CGRect(markerX, markerY, markerDiameter, markerDiameter));

                // Inner Circle
                context.SetFillColor(UIColor.White.CGColor);
                context.FillEllipseInRect(new CGRect(
                    markerX + _tripLineWidth,
                    markerY + _tripLineWidth,
                    totalMarkerSize,
                    totalMarkerSize));

                markerY += _cellHeight;
            }
        }

        private void DrawTimetable()
        {
            // A null Schedule draws no text.
            foreach (var item in this.Schedule ?? Enumerable.Empty<ScheduleItemViewModel>())
            {
                var isStopColumn = item.Column == 0;
                var text = item.Label;

                var attributes = item.IsSelected
                    ? item.IsAfterNoon
                        ? _selectedTextBoldAttributes
                        : _selectedTextAttributes
                    : item.IsAfterNoon
                        ? _textBoldAttributes
                        : _textAttributes;

                // Column 0 starts at x = 36. Column c from 1 up starts at 36 + 214 + (c − 1)·88,
                // so column 2 starts at 338.
                var xPos = isStopColumn
                    ? _markerColumnWidth
                    : _markerColumnWidth + _firstCellWidth + ((item.Column - 1) * _cellWidth);

                var yPos = _cellHeight * item.Row;

                if (isStopColumn)
                {
                    // First column is a stop label
                    // If the label is too big for the available space, it will wrap into two lines unless we trim ourselves.
                    text = this.TrimText(text, attributes, new CGSize(_firstCellWidth, _cellHeight));
                    using (var nStr = new NSString(text))
                    {
                        // If we have constrianed the text to two rows, we need to draw at the top. Otherwise center the single line in the cell.
                        var textSize = nStr.GetSizeUsingAttributes(attributes);
                        var textOffset = textSize.Width > _firstCellWidth ? 0 : _textTopOffset;

                        nStr.DrawString(
                            new CGRect(xPos, yPos + textOffset, _firstCellWidth, _cellHeight),
                            attributes);
                    }
                }
                else
                {
                    // Time cells are drawn at a point with no width limit, 8 points in from the
                    // cell's left and 11 down from its top.
                    using (var nStr = new NSString(text))
                    {
                        nStr.DrawString(
                            new CGPoint(xPos + _textLeftOffset, yPos + _textTopOffset),
                            attributes);
                    }
                }
            }
        }

        /// <summary>
        /// Fit the text into the given size if possible, otherwise trim and add ellipsis
        /// </summary>
        private string TrimText(string text, UIStringAttributes attributes, CGSize size)
        {
            // Builds a Core Text string with the same font and colour, and asks the framesetter
            // how many characters fit in the box. If fewer than all fit, it keeps the fitting
            // count minus 3 and adds "...", so if 30 of 40 characters fit, the result is 27
            // characters plus the ellipsis.
            var trimmedText = text;

            var attrString = new NSAttributedString(
                trimmedText,
                new CTStringAttributes
                {
                    Font = new CTFont(attributes.Font.Name, attributes.Font.PointSize),
                    ForegroundColor = attributes.ForegroundColor.CGColor
                });

            using (var framesetter = new CTFramesetter(attrString))
            {
                framesetter.SuggestFrameSize(new NSRange(0, text.Length), null, size, out NSRange fitRange);

                var endVisibleCharIndex = (int)fitRange.Length;
                if (endVisibleCharIndex < text.Length)
                {
                    return text.Substring(0, endVisibleCharIndex - 3) + "...";
                }

                return text;
            }
        }

        public List<ScheduleItemViewModel> Schedule
        {
            get => this._schedule;
            set
            {
                this._schedule = value;

                if (this._schedule != null && this._schedule.Count > 0)
                {
                    // Max throws on an empty list, so an empty Schedule takes the branch below.
                    this._columnCount = Schedule.Max(i => i.Column) + 1;
                    this._rowCount = Schedule.Max(i => i.Row) + 1;
                    // Width = columns·88 − 88 + 36 + 214. For columns 0 to 3 that is 352 − 88 +
                    // 250 = 514, which is column 3's start (426) plus 88.
                    this._width = (_columnCount * _cellWidth) - _cellWidth + _markerColumnWidth + _firstCellWidth;
                    this._height = _rowCount * _cellHeight;
                }
                else
                {
                    this._columnCount = 0;
                    this._rowCount = 0;
                    this._width = 0;
                    this._height = 0;
                }

                this.Frame = new CGRect(0, 0, _width, _height);
                // The backing scale is fixed at 2 whatever the screen's own scale, and
                // SetNeedsDisplay makes Draw run again with the new size.
                this.ContentScaleFactor = 2;
                this.SetNeedsDisplay();
            }
        }

        private List<ScheduleItemViewModel> _schedule;
    }
}
