/*
 * Draws a timetable on a canvas and reports taps on its rows. Setting Schedule works out the row
 * and column counts and the pixel size of the view, then asks for a new layout; OnMeasure returns
 * that size and ignores the parent's limits. OnDraw paints alternating row stripes, a vertical
 * trip line with one ring marker per row, and the cell texts. Column 0 holds a wide, wrapped label
 * and the other columns hold short single-line texts. A tap selects every item in the tapped row,
 * whatever the column: the view announces the stop name, runs RowSelectedCommand and redraws to
 * show the new selection.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using AndroidX.Core.Content;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.ViewModels;
using Color = Android.Graphics.Color;
using StaticLayout = Android.Text.StaticLayout;

namespace SytaRio.Droid.Views
{
    public class ScheduleCanvasView : View, GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// All sizes are given in dp and converted to pixels once in Setup, using the screen
        /// density.
        /// </summary>
        private const int _markerColumnWidthDp = 36;
        private const int _tripLineWidthDp = 6;
        private const int _markerRadiusDp = 10;
        private const int _firstCellWidthDp = 214;
        private const int _cellWidthDp = 88;
        private const int _cellHeightDp = 42;
        private const int _textSizeDp = 17;
        private const int _textLeftOffsetDp = 8;

        private int _width;
        private int _height;
        private int _tripLineWidth;
        private int _markerRadius;
        private int _cellWidth;
        private int _cellHeight;
        private int _columnCount;
        private int _rowCount;
        private int _textLeftOffset;
        private int _textTopOffset;
        private int _staticLayoutTopOffset;
        private Paint _lightGrayPaint = null!;
        private Paint _grayPaint = null!;
        private Paint _whitePaint = null!;
        private Paint _accentPaint = null!;
        private Paint _textPaint = null!;
        private Paint _textBoldPaint = null!;
        private Paint _selectedTextPaint = null!;
        private Paint _selectedTextBoldPaint = null!;
        private GestureDetector _gestureDetector = null!;
        private ILogger _logger = null!;
        /// <summary>
        /// Each item carries its own Row and Column, so the list can be in any order, and the grid
        /// size comes from the largest indices.
        /// </summary>
        private List<ScheduleItemViewModel> _schedule = null!;

        public int MarkerColumnWidth { get; private set; }
        public int FirstCellWidth { get; private set; }

        /// <summary>
        /// Called after each draw that had schedule items to paint, and not when the schedule is
        /// null or empty.
        /// </summary>
        public Action Drew { get; set; } = null!;
        public MvxAsyncCommand<ScheduleItemViewModel> RowSelectedCommand { get; set; } = null!;
        public List<ScheduleItemViewModel> Schedule
        {
            get { return _schedule; }
            set
            {
                _schedule = value;

                if (_schedule != null && _schedule.Count > 0)
                {
                    // Counts are the largest index plus one, so rows 0 to 4 give a row count of 5,
                    // and any gaps in the indices still take space.
                    _columnCount = _schedule.Max(i => i.Column) + 1;
                    _rowCount = _schedule.Max(i => i.Row) + 1;

                    // The first column is wider than the rest and a marker column sits before it.
                    // At density 2 (cell 176, marker 72, first 428) with three columns: 3*176 -
                    // 176 + 72 + 428 = 852 px.
                    _width = _columnCount * _cellWidth - _cellWidth + MarkerColumnWidth + FirstCellWidth;
                    _height = _rowCount * _cellHeight;
                }
                else
                {
                    _columnCount = 0;
                    _rowCount = 0;
                    _width = 0;
                    _height = 0;
                }

                // The width and height change with the data, so a new layout has to run for
                // OnMeasure to report them.
                RequestLayout();
            }
        }

        public ScheduleCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());

            _gestureDetector = new GestureDetector(context, this);

            // Setup fills in the pixel sizes and paints that the Schedule setter and every draw
            // rely on, so it runs as the constructor finishes.
            Setup();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(_width, _height);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (Schedule != null && Schedule.Count > 0)
            {
                DrawStripedBackground(canvas);
                DrawStopMarkers(canvas);
                DrawTimetable(canvas);

                Drew?.Invoke();
            }
        }

        public override bool OnTouchEvent(MotionEvent? e)
        {
            // The gesture detector sees every event first, and the base handler only gets events
            // the detector does not consume.
            return _gestureDetector.OnTouchEvent(e) || base.OnTouchEvent(e);
        }

        private int DpToPx(float dp)
        {
            float density = Context.Resources.DisplayMetrics.Density;
            // The 0.5 rounds to the nearest pixel before the cast cuts off the fraction: 17dp at
            // density 2.625 gives 44.625 + 0.5 = 45.125, so 45 px.
            return (int)(dp * density + 0.5f); // Add 0.5f for rounding
        }

        private void Setup()
        {
            MarkerColumnWidth = DpToPx(_markerColumnWidthDp);
            FirstCellWidth = DpToPx(_firstCellWidthDp);
            _tripLineWidth = DpToPx(_tripLineWidthDp);
            _markerRadius = DpToPx(_markerRadiusDp);
            _cellWidth = DpToPx(_cellWidthDp);
            _cellHeight = DpToPx(_cellHeightDp);
            _textLeftOffset = DpToPx(_textLeftOffsetDp);

            _lightGrayPaint = new Paint
            {
                Color = new Color(ContextCompat.GetColor(Context!, Resource.Color.lightGray)),
                AntiAlias = true,
            };
            _lightGrayPaint.SetStyle(Paint.Style.Fill);

            _grayPaint = new Paint
            {
                Color = new Color(ContextCompat.GetColor(Context!, Resource.Color.gray)),
                AntiAlias = true,
            };
            _grayPaint.SetStyle(Paint.Style.Fill);

            _whitePaint = new Paint
            {
                Color = new Color(ContextCompat.GetColor(Context!, Resource.Color.white)),
                AntiAlias = true,
            };
            _whitePaint.SetStyle(Paint.Style.Fill);

            _accentPaint = new Paint
            {
                Color = new Color(ContextCompat.GetColor(Context!, Resource.Color.accent)),
                AntiAlias = true,
            };
            _accentPaint.SetStyle(Paint.Style.Fill);

            _textPaint = new Paint
            {
                Color = Color.Black,
                TextSize = DpToPx(_textSizeDp),
                AntiAlias = true,
            };

            _textBoldPaint = new Paint
            {
                Color = Color.Black,
                TextSize = DpToPx(_textSizeDp),
                AntiAlias = true,
            };
            _textBoldPaint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold));

            _selectedTextPaint = new Paint
            {
                Color = new Color(ContextCompat.GetColor(Context!, Resource.Color.accent)),
                TextSize = DpToPx(_textSizeDp),
                AntiAlias = true,
            };

            _selectedTextBoldPaint = new Paint
            {
                Color = new Color(ContextCompat.GetColor(Context!, Resource.Color.accent)),
                TextSize = DpToPx(_textSizeDp),
                AntiAlias = true,
            };
            _selectedTextBoldPaint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold));

            var textBoldPaintMetrics = _textBoldPaint.GetFontMetrics();
            // This is the baseline that centres a single text line in a cell: cell 84, ascent -36,
            // descent 10 gives (84 + 36 - 10) / 2 = 55. The cast comes before the integer division
            // by 2.
            _textTopOffset = (int)(_cellHeight + Math.Abs(textBoldPaintMetrics.Ascent) - Math.Abs(textBoldPaintMetrics.Descent)) / 2;
            // This is the top offset that centres a one-line StaticLayout in its cell: with the
            // same numbers, (84 - 36 - 10) / 2 = 19.
            _staticLayoutTopOffset = (int)(_cellHeight - Math.Abs(textBoldPaintMetrics.Ascent) - Math.Abs(textBoldPaintMetrics.Descent)) / 2;
        }

        private void DrawStripedBackground(Canvas canvas)
        {
            for (var i = 0; i < _rowCount; i++)
            {
                // Only even rows get a white band, and odd rows keep whatever the view's
                // background shows.
                if (i % 2 == 0)
                {
                    var top = _cellHeight * i;
                    canvas.DrawRect(0, top, _width, top + _cellHeight, _whitePaint);
                }
            }
        }

        private void DrawStopMarkers(Canvas canvas)
        {
            var lineLeft = MarkerColumnWidth / 2 - _tripLineWidth / 2;
            var lineTop = _cellHeight / 2;
            var lineRight = lineLeft + _tripLineWidth;
            // The line runs from the centre of the first row to the centre of the last row, so it
            // ends inside the outermost markers.
            var lineBottom = _height - (_cellHeight / 2);

            canvas.DrawRect(lineLeft, lineTop, lineRight, lineBottom, _lightGrayPaint);

            var cx = MarkerColumnWidth / 2;
            var cy = _cellHeight / 2;

            for (var i = 0; i < _rowCount; i++)
            {
                // A row counts as selected if any of its items, in any column, is selected.
                var isSelected = Schedule.Any(j => j.Row == i && j.IsSelected);

                canvas.DrawCircle(cx, cy, _markerRadius, isSelected ? _accentPaint : _grayPaint);
                // A white inner circle cut out of the filled one turns each marker into a ring as
                // thick as the trip line.
                canvas.DrawCircle(cx, cy, _markerRadius - _tripLineWidth, _whitePaint);

                cy += _cellHeight;
            }
        }

        private void DrawTimetable(Canvas canvas)
        {
            foreach (var i in Schedule)
            {
                var isFixedColumn = i.Column == 0;
                var text = i.Label;
                // The colour shows selection (accent or black), and items after noon use the bold
                // typeface.
                var textPaint = i.IsSelected ? (i.IsAfterNoon ? _selectedTextBoldPaint : _selectedTextPaint) : (i.IsAfterNoon ? _textBoldPaint : _textPaint);

                // Column c ≥ 1 begins past the marker and first columns: at density 2, column 2
                // begins at 72 + 428 + 176 = 676 px.
                var x = isFixedColumn ? MarkerColumnWidth : MarkerColumnWidth + FirstCellWidth + (i.Column - 1) * _cellWidth;
                var y = _cellHeight * i.Row;

                if (isFixedColumn)
                {
                    // The label wraps within FirstCellWidth, and the ellipsize width is the same
                    // value.
                    var textLayout = new StaticLayout(text, 0, text.Length, new TextPaint(textPaint), FirstCellWidth, Android.Text.Layout.Alignment.AlignNormal, 1f, 0, false, TextUtils.TruncateAt.End, FirstCellWidth);
                    if (textLayout.LineCount == 1)
                    {
                        // Only a single-line label is moved down to be centred, and a label of two
                        // or more lines starts at the top of the row.
                        y += _staticLayoutTopOffset;
                    }

                    if (textLayout.LineCount > 2)
                    {
                        var end = textLayout.GetLineEnd(1);

                        // Longer labels are cut at the end of the second line, three characters
                        // are replaced with "...", and the text is laid out again.
                        text = text.Substring(0, end - 3) + "...";
                        textLayout = new StaticLayout(text, 0, text.Length, new TextPaint(textPaint), FirstCellWidth, Android.Text.Layout.Alignment.AlignNormal, 1f, 0, false, TextUtils.TruncateAt.End, FirstCellWidth);
                    }

                    // StaticLayout draws at the canvas origin, so the canvas is moved to the cell
                    // and moved back at once, so later items are not offset.
                    canvas.Translate(x, y);
                    textLayout?.Draw(canvas);
                    canvas.Translate(-x, -y);
                }
                else
                {
                    canvas.DrawText(text, x + _textLeftOffset, y + _textTopOffset, textPaint);
                }
            }
        }

        public bool OnSingleTapUp(MotionEvent? e)
        {
            if (_schedule != null && e != null)
            {
                var y = e.GetY();
                // Only the vertical position picks the row: with 84 px cells, y = 200 gives row 2.
                var row = (int)(y / _cellHeight);

                var item = Schedule.FirstOrDefault(i => i.Row == row);

                // If the tap falls below the last row, there is no item to select.
                if (item == null)
                {
                    return false;
                }
                // The stop name is announced for accessibility before the command runs.
                var announcement = "Stop name is " + item.Stop?.DisplayName;

                TryAnnounceForAccessibility(announcement);

                if (RowSelectedCommand.CanExecute(item))
                {
                    RowSelectedCommand.Execute(item);
                    // Invalidate redraws the view so the markers and text pick up the changed
                    // selection.
                    Invalidate();
                }
            }
            // Every path here returns false.
            return false;
        }

        public bool OnDown(MotionEvent? e)
        {
            // Returning true claims the touch sequence, so the detector goes on to receive the
            // later events and can report OnSingleTapUp.
            return true;
        }

        public bool OnFling(MotionEvent? e1, MotionEvent? e2, float velocityX, float velocityY)
        {
            return false;
        }

        public void OnLongPress(MotionEvent? e)
        {

        }

        public bool OnScroll(MotionEvent? e1, MotionEvent? e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent? e)
        {

        }

        private void TryAnnounceForAccessibility(string announcement)
        {
            try
            {
                // If the announcement throws, the error is logged and not passed on, so the tap
                // can still run the row command.
                AnnounceForAccessibility(announcement);
            }
            catch (Exception e)
            {
                _logger.LogError($"[{nameof(TryAnnounceForAccessibility)}] {e.Message}");
            }
        }
    }
}
