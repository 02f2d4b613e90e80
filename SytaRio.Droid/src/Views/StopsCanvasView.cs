/*
 * Draws one fixed-width column of stop names, one row per schedule Row, over alternating white and
 * grey stripes with a thin delimiter on the right edge. Pixel sizes and paints are computed once
 * in Setup from dp constants. The Schedule setter derives the view's size from the data and
 * requests layout, and OnMeasure reports that size as is. Taps go through a GestureDetector that
 * maps the tap's y position to a row and runs RowSelectedCommand for an item in that row.
 */
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class StopsCanvasView : View, GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// Sizes in dp, converted to pixels once in Setup.
        /// </summary>
        private const int _cellWidthDp = 88;
        private const int _cellHeightDp = 42;
        private const int _textSizeDp = 10;
        private const int _textLeftOffsetDp = 4;
        private const int _delimiterWidthDp = 1;

        private int _width;
        private int _height;
        private int _cellHeight;
        private int _rowCount;
        private int _textLeftOffset;
        private int _delimiterWidth;
        /// <summary>
        /// Top padding that centers one, two or three lines of label text in a cell; set in Setup.
        /// </summary>
        private int _oneLineTopOffset;
        private int _twoLinesTopOffset;
        private int _threeLinesTopOffset;

        private Paint _whitePaint;
        private Paint _backgroundPaint;
        private Paint _delimiterPaint;
        private Paint _textPaint;
        private Paint _selectedTextPaint;

        private GestureDetector _gestureDetector;
        private Microsoft.Extensions.Logging.ILogger _logger;

        private List<ScheduleItemViewModel> _schedule;

        // Public

        public int CellWidth { get; private set; }

        public MvxAsyncCommand<ScheduleItemViewModel> RowSelectedCommand { get; set; }

        /// <summary>
        /// Setting the schedule resizes the view: row count is the highest Row plus one, so rows
        /// may be sparse. An empty list gives no rows.
        /// </summary>
        public List<ScheduleItemViewModel> Schedule
        {
            get { return _schedule; }
            set
            {
                _schedule = value;

                if (_schedule is not null && _schedule.Count > 0)
                {
                    _rowCount = _schedule.Max(i => i.Row) + 1;
                    _width = CellWidth;
                    // With rows 0, 1 and 4 and a 110 px cell height, the view is 5 * 110 = 550 px
                    // tall.
                    _height = _rowCount * _cellHeight;
                }
                else
                {
                    _rowCount = 0;
                    _height = 0;
                }

                RequestLayout();
            }
        }

        // Constructors

        public StopsCanvasView(Android.Content.Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _logger = Mvx.IoCProvider.Resolve<Microsoft.Extensions.Logging.ILoggerFactory>().CreateLogger(GetType());
            _gestureDetector = new GestureDetector(context, this);
            Setup();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The measure specs are ignored; the size comes only from the last Schedule
            // assignment.
            SetMeasuredDimension(_width, _height);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (Schedule is not null && Schedule.Count > 0)
            {
                DrawStripedBackground(canvas);
                DrawTimetable(canvas);
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // OnDown returns true, so the detector claims the down event and the view receives the
            // rest of the gesture. That is what lets OnSingleTapUp fire.
            return _gestureDetector.OnTouchEvent(e) || base.OnTouchEvent(e);
        }

        // Helpers

        private int DpToPx(float dp)
        {
            float scale = Context.Resources.DisplayMetrics.Density;
            // Rounds to the nearest pixel: 42 dp at density 2.625 is 110.25 + 0.5, giving 110.
            return (int) (dp * scale + 0.5f);
        }

        private void Setup()
        {
            CellWidth = DpToPx(_cellWidthDp);
            _cellHeight = DpToPx(_cellHeightDp);
            _textLeftOffset = DpToPx(_textLeftOffsetDp);
            _delimiterWidth = DpToPx(_delimiterWidthDp);

            _whitePaint = new Paint
            {
                Color = new Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.white)),
                AntiAlias = true
            };
            _whitePaint.SetStyle(Paint.Style.Fill);

            _backgroundPaint = new Paint
            {
                Color = new Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.backgroundGrey)),
                AntiAlias = true
            };
            _backgroundPaint.SetStyle(Paint.Style.Fill);

            _delimiterPaint = new Paint
            {
                Color = new Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.timeBorderGrey)),
                AntiAlias = true
            };
            _delimiterPaint.SetStyle(Paint.Style.Fill);

            _textPaint = new Paint
            {
                Color = Color.Black,
                TextSize = DpToPx(_textSizeDp),
                AntiAlias = true
            };

            _selectedTextPaint = new Paint
            {
                Color = new Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.green)),
                TextSize = DpToPx(_textSizeDp),
                AntiAlias = true
            };

            Paint.FontMetrics metrics = _textPaint.GetFontMetrics();
            // Height of one line of text, from the font's ascent and descent, used to center
            // labels vertically.
            float textHeight = Math.Abs(metrics.Ascent) + Math.Abs(metrics.Descent);

            // The difference is truncated to int before integer halving. With a 110 px cell and
            // 30.4 px text, one line gives (int)79.6 = 79, then 39; three lines give (int)18.8 =
            // 18, then 9.
            _oneLineTopOffset = (int) (_cellHeight - textHeight) / 2;
            _twoLinesTopOffset = (int) (_cellHeight - (textHeight * 2)) / 2;
            _threeLinesTopOffset = (int) (_cellHeight - (textHeight * 3)) / 2;
        }

        private void DrawStripedBackground(Canvas canvas)
        {
            for (int row = 0; row < _rowCount; row++)
            {
                int top = _cellHeight * row;
                // Even rows use the white paint and odd rows the grey one.
                canvas.DrawRect(0f, top, _width, top + _cellHeight, row % 2 == 0 ? _whitePaint : _backgroundPaint);
                canvas.DrawRect(_width - _delimiterWidth, top, _width, top + _cellHeight, _delimiterPaint);
            }
        }

        private void DrawTimetable(Canvas canvas)
        {
            // Only column-0 items supply labels, so a row without one is left as a bare stripe.
            IEnumerable<ScheduleItemViewModel> items = Schedule.Where(i => i.Column == 0);
            foreach (ScheduleItemViewModel item in items)
            {
                string text = item.Label;
                Paint paint = item.IsSelected ? _selectedTextPaint : _textPaint;

                int left = _textLeftOffset;
                int topOffset = _cellHeight * item.Row;

                // The label wraps within the cell width minus the left offset on both sides.
                int staticLayoutWidth = CellWidth - (_textLeftOffset * 2);
                StaticLayout stopsLayout = new StaticLayout(text, 0, text.Length, new TextPaint(paint), staticLayoutWidth, Android.Text.Layout.Alignment.AlignNormal, 1f, 0f, false, TextUtils.TruncateAt.End, staticLayoutWidth);
                // Picks the vertical centering offset from the wrapped line count; any count above
                // two uses the three-line offset.
                if (stopsLayout.LineCount == 1)
                {
                    topOffset += _oneLineTopOffset;
                }
                else if (stopsLayout.LineCount == 2)
                {
                    topOffset += _twoLinesTopOffset;
                }
                else if (stopsLayout.LineCount > 2)
                {
                    topOffset += _threeLinesTopOffset;
                }

                // Past three lines, the text is cut at the end of the third line, its last three
                // characters are replaced by "...", and it is laid out again. The three-line
                // offset chosen above still applies.
                if (stopsLayout.LineCount > 3)
                {
                    int end = stopsLayout.GetLineEnd(2);
                    text = text.Substring(0, end - 3) + "...";
                    stopsLayout = new StaticLayout(text, 0, text.Length, new TextPaint(paint), staticLayoutWidth, Android.Text.Layout.Alignment.AlignNormal, 1f, 0f, false, TextUtils.TruncateAt.End, staticLayoutWidth);
                }

                // The layout draws at the canvas origin, so the canvas is shifted to the cell and
                // shifted back before the next item.
                canvas.Translate(left, topOffset);
                stopsLayout.Draw(canvas);
                canvas.Translate(-left, -topOffset);
            }
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            if (Schedule is not null)
            {
                float y = e.GetY();
                // Integer division maps y to a row: with a 110 px cell, a tap at y = 250 gives row
                // 2.
                int row = (int) (y / _cellHeight);

                // Takes the first item in that row from any column; a row with no item ignores the
                // tap.
                ScheduleItemViewModel viewModel = Schedule.FirstOrDefault(i => i.Row == row);
                if (viewModel is null)
                {
                    return false;
                }

                // A null Stop leaves the name empty in the announcement.
                string announcement = "Stop name is " + viewModel.Stop?.DisplayName;
                TryAnnounceForAccessibility(announcement);

                if (RowSelectedCommand.CanExecute(viewModel))
                {
                    RowSelectedCommand.Execute(viewModel);
                    // Redraws so the label paint reflects the item's IsSelected state.
                    Invalidate();
                }
            }
            // The tap is never reported as consumed.
            return false;
        }

        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            // do nothing
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {
            // do nothing
        }

        private void TryAnnounceForAccessibility(string announcement)
        {
            try
            {
                // A failure here is logged rather than thrown, so the selection code still runs
                // afterwards.
                AnnounceForAccessibility(announcement);
            }
            catch (Exception e)
            {
                _logger.LogError("[TryAnnounceForAccessibility] " + e.Message);
            }
        }
    }
}
