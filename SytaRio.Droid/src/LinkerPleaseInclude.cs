/*
 * Holds methods that subscribe to events and read or write properties of widgets, activities,
 * binding interfaces, the console and an HTTP handler factory. This keeps those members statically
 * referenced, so a build that trims unreferenced code does not remove them. The statements only
 * need to exist: values such as a text plus an empty string come out unchanged. Each method stands
 * alone and they share no state.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Net;
namespace SytaRio.Droid;
public class LinkerPleaseInclude
{
    public void Include(Android.Widget.Button button)
    {
        // Reading and assigning Text references both its getter and setter; Click and Selected are
        // referenced the same way.
        button.Click += (s, e) => button.Text = button.Text + "";
        button.Selected = true;
        button.Click += (s, e) => button.Visibility = button.Visibility - 1;
    }
    public void Include(Android.Widget.CheckBox checkBox)
    {
        checkBox.CheckedChange += (sender, args) => checkBox.Checked = !checkBox.Checked;
    }
    public void Include(Android.Widget.Switch @switch)
    {
        @switch.CheckedChange += (sender, args) => @switch.Checked = !@switch.Checked;
    }
    public void Include(View view)
    {
        view.Click += (s, e) => view.ContentDescription = view.ContentDescription + "";
    }
    public void Include(Android.Widget.TextView text)
    {
         text.AfterTextChanged += (sender, args) => text.Text = text.Text + "";
         text.Hint = text.Hint + "";
         text.Click += (s, e) => text.Text = text.Text + "";
         text.TextSize += 1f + text.TextSize;
    }
    public void Include(CheckedTextView text)
    {
         text.TextChanged += (sender, args) => text.Text = text.Text + "";
         text.Hint = text.Hint + "";
    }
    public void Include(CompoundButton cb)
    {
        cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
    }
    public void Include(Android.Widget.SeekBar sb)
    {
        sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress+1;
    }
    public void Include(Android.App.Activity act)
    {
        act.Title = act.Title + "";
    }
    public void Include(INotifyCollectionChanged changed)
    {
        // The interpolated string reads the action, the new and old items and both starting
        // indexes, so each of those getters is referenced.
        changed.CollectionChanged += (s, e) => { var test = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}"; };
    }
    public void Include(ICommand command)
    {
        // References CanExecuteChanged, CanExecute and Execute, passing null as the parameter.
        command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
    }
    public void Include(ImageButton imgButton)
    {
        imgButton.Click += (object sender, EventArgs e) =>
        {
        };
    }
    public void Include(ToggleButton tglButton){ tglButton.Selected = !tglButton.Selected; }
    public void Include(INotifyPropertyChanged changed)
    {
       changed.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
       {
          var test = e.PropertyName;
       };
    }
    public void Include(ConsoleColor color)
    {
        Console.Write("");
        Console.WriteLine("");
        // The parameter is overwritten, so what matters is that the Console.ForegroundColor getter
        // and setter and the write methods are referenced.
        color = Console.ForegroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.ForegroundColor = ConsoleColor.Magenta;
        Console.ForegroundColor = ConsoleColor.White;
        Console.ForegroundColor = ConsoleColor.Gray;
        Console.ForegroundColor = ConsoleColor.DarkGray;
    }
    public void Include(ALVETRA.Xamarin.Core.HttpMessageHandlerFactory httpMessageHandlerFactory)
    {
        // Constructing a factory references its parameterless constructor; the value assigned to
        // the parameter is discarded.
        httpMessageHandlerFactory = new ALVETRA.Xamarin.Core.HttpMessageHandlerFactory();
    }
}
