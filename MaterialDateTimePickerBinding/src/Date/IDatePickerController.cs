/*
 * Exposes a Java date-picker controller interface to C#, so managed code can read a picker's
 * colors, year and date bounds and selection, and report day and year picks back to it. Each
 * member's Register attribute pairs the Java method name and JNI signature with a handler getter
 * on IDatePickerControllerInvoker. The Android runtime uses these to route calls both ways: from
 * C# to a Java implementation, and from Java to a C# one. Implementations must also be Java
 * objects, which IJavaObject requires.
 */
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	/// <summary>
	/// The first argument is the JNI class path, written with slashes. The third names the invoker
	/// type used to wrap Java objects that implement this interface.
	/// </summary>
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DatePickerController", "", "Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker")]
	public interface IDatePickerController : IJavaObject {

		int AccentColor {
			[global::Android.Runtime.Register ("getAccentColor", "()I", "GetGetAccentColorHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		global::Java.Util.Calendar EndDate {
			// The signature ()Ljava/util/Calendar; returns a java.util.Calendar reference, so the
			// getter hands back a wrapped Java Calendar rather than a .NET DateTime. StartDate
			// uses the same signature.
			[global::Android.Runtime.Register ("getEndDate", "()Ljava/util/Calendar;", "GetGetEndDateHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		int FirstDayOfWeek {
			[global::Android.Runtime.Register ("getFirstDayOfWeek", "()I", "GetGetFirstDayOfWeekHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		bool IsThemeDark {
			// The Java method is isThemeDark rather than a get-prefixed name, and ()Z marks a
			// boolean return; the handler name follows the Java name.
			[global::Android.Runtime.Register ("isThemeDark", "()Z", "GetIsThemeDarkHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		int MaxYear {
			[global::Android.Runtime.Register ("getMaxYear", "()I", "GetGetMaxYearHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		/// <summary>
		/// MinYear and MaxYear are plain ints read across JNI on each access; nothing here checks
		/// that MinYear is not above MaxYear.
		/// </summary>
		int MinYear {
			[global::Android.Runtime.Register ("getMinYear", "()I", "GetGetMinYearHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay SelectedDay {
			// In the JNI type, $ separates an outer Java class from its nested class, which
			// matches the C# nested type MonthAdapter.CalendarDay.
			[global::Android.Runtime.Register ("getSelectedDay", "()Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;", "GetGetSelectedDayHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		global::Java.Util.Calendar StartDate {
			[global::Android.Runtime.Register ("getStartDate", "()Ljava/util/Calendar;", "GetGetStartDateHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='getHighlightedDays' and count(parameter)=0]"
		[Register ("getHighlightedDays", "()[Ljava/util/Calendar;", "GetGetHighlightedDaysHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		Java.Util.Calendar[] GetHighlightedDays();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='getSelectableDays' and count(parameter)=0]"
		[Register ("getSelectableDays", "()[Ljava/util/Calendar;", "GetGetSelectableDaysHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		Java.Util.Calendar[] GetSelectableDays();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='isOutOfRange' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("isOutOfRange", "(III)Z", "GetIsOutOfRange_IIIHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		bool IsOutOfRange(int p0, int p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='onDayOfMonthSelected' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("onDayOfMonthSelected", "(III)V", "GetOnDayOfMonthSelected_IIIHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		void OnDayOfMonthSelected(int p0, int p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='onYearSelected' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onYearSelected", "(I)V", "GetOnYearSelected_IHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		void OnYearSelected(int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='registerOnDateChangedListener' and count(parameter)=1 and parameter[1][@type='com.calrario.materialdatetimepicker.date.DatePickerDialog.OnDateChangedListener']]"
		[Register ("registerOnDateChangedListener", "(Lcom/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener;)V", "GetRegisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_Handler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		void RegisterOnDateChangedListener(global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']/method[@name='tryVibrate' and count(parameter)=0]"
		[Register ("tryVibrate", "()V", "GetTryVibrateHandler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		void TryVibrate();

		/// <summary>
		/// Takes the same JNI listener type as RegisterOnDateChangedListener, the nested Java
		/// interface DatePickerDialog$OnDateChangedListener. C# sees it as
		/// DatePickerDialog.IOnDateChangedListener.
		/// </summary>
		[Register ("unregisterOnDateChangedListener", "(Lcom/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener;)V", "GetUnregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_Handler:Com.Calrario.Materialdatetimepicker.Date.IDatePickerControllerInvoker, MaterialDateTimePickerBinding")]
		void UnregisterOnDateChangedListener(Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener p0);

	}
}
