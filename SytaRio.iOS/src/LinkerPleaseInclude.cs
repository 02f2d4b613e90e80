/*
 * References properties, events, constructors and methods of UIKit controls and MvvmCross, .NET
 * and Firebase types from code. The Preserve attribute with AllMembers keeps this class and its
 * members, and through them everything they touch. The bodies only exist to create those
 * references: calling any method would change the objects passed in, toggling flags, clearing text
 * or attaching handlers.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Firebase.Core;
using Foundation;
using MvvmCross.IoC;
using MvvmCross.Platforms.Ios.Views;
using UIKit;

namespace SytaRio.iOS;

[Preserve(AllMembers = true)]
public class LinkerPleaseInclude
{
    public void Include(UITableViewCell cell)
    {
        cell.Hidden = !cell.Hidden;
    }

    public void Include(UIButton uiButton)
    {
        // Subscribing the lambda references the TouchUpInside event as well as the Title and
        // SetTitle methods.
        uiButton.TouchUpInside += (s, e) => uiButton.SetTitle(uiButton.Title(UIControlState.Normal), UIControlState.Normal);

        uiButton.Selected = !uiButton.Selected;

        uiButton.Enabled = !uiButton.Enabled;
    }

    public void Include(UIBarButtonItem barButton)
    {
        barButton.Clicked += (s, e) => barButton.Title = barButton.Title ?? "";

        barButton.Enabled = !barButton.Enabled;

        barButton.AccessibilityLabel = barButton.AccessibilityLabel ?? "";
    }

    public void Include(UITextField textField)
    {
        textField.Text = textField.Text ?? "";
        textField.EditingChanged += (sender, args) => textField.Text = "";
    }

    public void Include(UITextView textView)
    {
        textView.Text = textView.Text ?? "";
        textView.Started += (sender, args) => textView.Text = "";
        textView.Ended += (sender, args) => textView.Text = "";
        textView.Changed += (sender, args) => textView.Text = "";
        // Reaches through TextStorage so that the DidProcessEditing event is referenced too.
        textView.TextStorage.DidProcessEditing += (sender, args) => textView.Text = "";
    }

    public void Include(UILabel label)
    {
        label.Text = label.Text ?? "";
        // References the AttributedText getter and setter and the NSAttributedString string
        // constructor.
        label.AttributedText = new NSAttributedString(label.AttributedText.ToString() ?? "");
        // Also references the app's own Views.Theme.AccentColor.
        label.TextColor = Views.Theme.AccentColor;
    }

    public void Include(UIImageView imageView) =>
        imageView.Image = new UIImage(imageView.Image.CGImage);

    public void Include(UIDatePicker date)
    {
        date.Date = date.Date.AddSeconds(1);
        date.ValueChanged += (sender, args) => date.Date = NSDate.DistantFuture;
    }

    public void Include(UISlider slider)
    {
        slider.Value += 1;
        slider.ValueChanged += (sender, args) => slider.Value = 1;
    }

    public void Include(UIProgressView progress) => progress.Progress += 1;

    public void Include(UISwitch sw)
    {
        sw.On = !sw.On;
        sw.ValueChanged += (sender, args) => sw.On = false;
    }

    public void Include(MvxViewController vc) => vc.Title = vc.Title ?? "";

    public void Include(UIStepper s)
    {
        s.Value += 1;
        s.ValueChanged += (sender, args) => s.Value = 0;
    }

    public void Include(UINavigationController controller)
    {
        controller.NavigationBarHidden = !controller.NavigationBarHidden;
    }

    public void Include(UIViewController controller)
    {
        // Referencing HidesBarsOnSwipe and HidesBarsOnTap goes through the NavigationController
        // property.
        controller.NavigationController.HidesBarsOnSwipe = controller.NavigationController.HidesBarsOnTap;
    }

    public void Include(UIPageControl s)
    {
        s.Pages += 1;
        s.ValueChanged += (sender, args) => s.Pages = 0;
    }

    public void Include(INotifyCollectionChanged changed) =>
        changed.CollectionChanged += (s, e) =>
                                     {
                                         // The interpolated string reads every
                                         // NotifyCollectionChangedEventArgs property, and the
                                         // result is thrown away.
                                         var str = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
                                     };

    public void Include(ICommand command) =>
        command.CanExecuteChanged += (s, e) =>
                                     {
                                         // References both CanExecute and Execute, each called
                                         // with a null parameter.
                                         if (command.CanExecute(null))
                                         {
                                             command.Execute(null);
                                         }
                                     };

    public void Include(MvxPropertyInjector injector)
    {
        // Assigning to the parameter changes only the local copy and serves just to reference the
        // parameterless constructor.
        injector = new MvxPropertyInjector();
    }

    public void Include(INotifyPropertyChanged changed) =>
        changed.PropertyChanged += (sender, e) =>
                                   {
                                       var name = e.PropertyName;
                                   };

    public void Include(ConsoleColor color)
    {
        Console.Write("");
        Console.WriteLine("");
        // The parameter assignment is local. The run of setters references ForegroundColor with
        // several values and leaves the console DarkGray.
        color = Console.ForegroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.ForegroundColor = ConsoleColor.Magenta;
        Console.ForegroundColor = ConsoleColor.White;
        Console.ForegroundColor = ConsoleColor.Gray;
        Console.ForegroundColor = ConsoleColor.DarkGray;
    }

    public void Include(UITableView source)
    {
        source.Editing = !source.Editing;
    }

    public void Include(UISearchBar searchBar)
    {
        searchBar.Text = searchBar.Text ?? "";
        searchBar.Placeholder = searchBar.Placeholder ?? "";
        searchBar.TextChanged += (s, e) =>
                                 {
                                 };
    }

    public void Include(Configuration firebaseCoreConfiguration)
    {
        // References Configuration.SharedInstance; the assignment does not reach the caller.
        firebaseCoreConfiguration = Configuration.SharedInstance;
    }
}
