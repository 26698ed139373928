// Stands in for the phone: the device commands listed in the README, run on the UI thread: views found by id (a row as List[i]/id), touches and gestures, answers to dialogs and prompts, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Opengl;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Device
{
    /// <summary>
    /// Execute splits a verb's arguments on spaces and hands them to helpers. These find a view by
    /// its resource name, looking first in the newest open dialog's window and otherwise in the top
    /// activity's content, and then act on it. Taps, drags, swipes and pinches become synthetic
    /// MotionEvents dispatched to the view, and list rows inside a ListView are clicked through
    /// PerformItemClick. Dialogs, date pickers and permission prompts are answered directly. Bad
    /// input raises DeviceException with the usage text. Screen writes the top activity's view tree
    /// as text, followed by its dialogs and any pending permission request.
    /// </summary>
    internal static class Commands
    {
        const string Usage = "commands: screen, tap V, type V text, item V i, swipe V left|right|up|down, drag V x1 y1 x2 y2, pinch V factor, dialog positive|negative|neutral, date yyyy-mm-dd, allow, deny, navigate V url, back, rotate, capture V file.png, wait ms, quit";

        internal static void Execute(string verb, string rest, Action<string> write)
        {
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "screen":
                    write(Screen());
                    break;
                case "tap":
                    Tap(Shown(Arg(args, 0)));
                    break;
                case "type":
                    string[] parts = rest.Split(' ', 2);
                    var field = Shown(parts[0]) as TextView ?? throw new DeviceException(parts[0] + " does not take text");
                    field.RequestFocus();
                    field.Text = parts.Length > 1 ? parts[1] : "";
                    break;
                case "item":
                    Item(Arg(args, 0), (int)Number(Arg(args, 1)));
                    break;
                case "swipe":
                    Swipe(Shown(Arg(args, 0)), Arg(args, 1));
                    break;
                case "drag":
                    View dragged = Shown(Arg(args, 0));
                    Gesture(dragged, Number(Arg(args, 1)), Number(Arg(args, 2)), Number(Arg(args, 3)), Number(Arg(args, 4)));
                    break;
                case "pinch":
                    Pinch(Shown(Arg(args, 0)), Number(Arg(args, 1)));
                    break;
                case "dialog":
                    AnswerDialog(Arg(args, 0));
                    break;
                case "date":
                    var picker = OpenDialog() as DatePickerDialog ?? throw new DeviceException("no date picker is open");
                    picker.Date = DateTime.ParseExact(Arg(args, 0), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    picker.Click(AlertDialog.Positive);
                    break;
                case "allow":
                case "deny":
                    if (!ActivityThread.Answer(verb == "allow"))
                    {
                        throw new DeviceException("no permission request is open");
                    }
                    break;
                case "navigate":
                    var page = Target(Arg(args, 0)) as WebView ?? throw new DeviceException(args[0] + " is not a WebView");
                    page.Navigate(Arg(args, 1));
                    break;
                case "back":
                    Back();
                    break;
                case "rotate":
                    ActivityThread.Rotate();
                    break;
                case "capture":
                    var surface = Target(Arg(args, 0)) as GLSurfaceView ?? throw new DeviceException(args[0] + " is not a GL surface");
                    surface.SavePng(Arg(args, 1));
                    write("captured " + args[0] + " to " + args[1]);
                    break;
                default:
                    throw new DeviceException("unknown command \"" + verb + "\"; " + Usage);
            }
        }

        static string Arg(string[] args, int index)
        {
            if (index >= args.Length)
            {
                throw new DeviceException("missing argument; " + Usage);
            }
            return args[index];
        }

        static float Number(string text)
        {
            float value;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new DeviceException("\"" + text + "\" is not a number");
            }
            return value;
        }

        static Activity Top
        {
            get { return ActivityThread.Top ?? throw new DeviceException("no activity is open"); }
        }

        static AlertDialog OpenDialog()
        {
            return Top.Dialogs.LastOrDefault();
        }

        static string Name(View view)
        {
            return ActivityThread.Resources.NameOf(view.Id);
        }

        /// <summary>"id", "List[i]", "List[i]/id", …: each part is looked for inside the previous one, the first inside the open dialog or else the activity.</summary>
        static View Target(string spec)
        {
            AlertDialog dialog = OpenDialog();
            View scope = dialog != null ? dialog.Window : Top.Content;
            foreach (string part in spec.Split('/'))
            {
                Match match = Regex.Match(part, @"^(\w+)(?:\[(\d+)\])?$");
                if (!match.Success)
                {
                    throw new DeviceException("\"" + part + "\" is not a view name (id or id[row])");
                }
                string name = match.Groups[1].Value;
                View found = Descendants(scope).Where(v => v.Id != 0 && Name(v) == name).OrderBy(v => v.IsShown ? 0 : 1).FirstOrDefault();
                if (found == null)
                {
                    throw new DeviceException(dialog != null && scope == dialog.Window
                        ? "no " + name + " in the open dialog (" + dialog.Summary + "); answer the dialog first"
                        : "no view " + name + " on the screen");
                }
                scope = match.Groups[2].Success ? Row(found, int.Parse(match.Groups[2].Value)) : found;
            }
            return scope;
        }

        /// <summary>A view the user can touch: it and its parents are visible.</summary>
        static View Shown(string spec)
        {
            View view = Target(spec);
            if (!view.IsShown)
            {
                throw new DeviceException(spec + " is not shown (it or a parent is gone or invisible)");
            }
            return view;
        }

        static IEnumerable<View> Descendants(View view)
        {
            yield return view;
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (View child in Descendants(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
        }

        static View Row(View list, int index)
        {
            ViewGroup rows = list is TabHost tabs ? tabs.TabWidget : list as ViewGroup;
            return rows?.GetChildAt(index) ?? throw new DeviceException(Name(list) + " has no row " + index);
        }

        static void Tap(View view)
        {
            if (view.Parent is ListView list)
            {
                list.PerformItemClick(Enumerable.Range(0, list.ChildCount).First(i => list.GetChildAt(i) == view));
                return;
            }
            Gesture(view, view.Width / 2f, view.Height / 2f, view.Width / 2f, view.Height / 2f);
        }

        static void Item(string name, int index)
        {
            if (name == "dialog")
            {
                AlertDialog dialog = OpenDialog();
                if (dialog?.Items == null || index < 0 || index >= dialog.Items.Length)
                {
                    throw new DeviceException("no dialog list with an item " + index);
                }
                dialog.Click(index);
                return;
            }
            View view = Shown(name);
            if (view is AutoCompleteTextView field)
            {
                if (!field.DropDownShowing || index < 0 || index >= field.Adapter.Count)
                {
                    throw new DeviceException(name + " shows no drop-down row " + index);
                }
                field.PickItem(index);
            }
            else
            {
                Tap(Row(view, index));
            }
        }

        static void Swipe(View view, string direction)
        {
            float x = view.Width / 2f;
            float y = view.Height / 2f;
            float dx = view.Width * 0.6f;
            float dy = view.Height * 0.6f;
            switch (direction)
            {
                case "left":
                    Gesture(view, x + dx / 2, y, x - dx / 2, y);
                    break;
                case "right":
                    Gesture(view, x - dx / 2, y, x + dx / 2, y);
                    break;
                case "up":
                    Gesture(view, x, y + dy / 2, x, y - dy / 2);
                    break;
                case "down":
                    Gesture(view, x, y - dy / 2, x, y + dy / 2);
                    break;
                default:
                    throw new DeviceException("swipe left, right, up or down");
            }
        }

        /// <summary>One finger down, ten moves, up; a tap when start and end are the same point.</summary>
        static void Gesture(View view, float x1, float y1, float x2, float y2)
        {
            Touch(view, MotionEventActions.Down, 0, Tuple.Create(0, x1, y1));
            for (int step = 1; step <= 10 && (x1 != x2 || y1 != y2); step++)
            {
                Touch(view, MotionEventActions.Move, 0, Tuple.Create(0, x1 + (x2 - x1) * step / 10, y1 + (y2 - y1) * step / 10));
            }
            Touch(view, MotionEventActions.Up, 0, Tuple.Create(0, x2, y2));
        }

        /// <summary>Two fingers about the centre move apart (factor above 1) or together.</summary>
        static void Pinch(View view, float factor)
        {
            float x = view.Width / 2f;
            float y = view.Height / 2f;
            float start = view.Width / 8f;
            Func<float, Tuple<int, float, float>[]> fingers = half => new[] { Tuple.Create(0, x - half, y), Tuple.Create(1, x + half, y) };
            Touch(view, MotionEventActions.Down, 0, fingers(start)[0]);
            Touch(view, MotionEventActions.PointerDown, 1, fingers(start));
            for (int step = 1; step <= 10; step++)
            {
                Touch(view, MotionEventActions.Move, 0, fingers(start + (start * factor - start) * step / 10));
            }
            Touch(view, MotionEventActions.PointerUp, 1, fingers(start * factor));
            Touch(view, MotionEventActions.Up, 0, fingers(start * factor)[0]);
        }

        static void Touch(View view, MotionEventActions action, int index, params Tuple<int, float, float>[] pointers)
        {
            view.DispatchTouchEvent(new MotionEvent(action, index, view, pointers));
        }

        static void AnswerDialog(string button)
        {
            AlertDialog dialog = OpenDialog() ?? throw new DeviceException("no dialog is open");
            int which = button == "positive" ? AlertDialog.Positive : button == "negative" ? AlertDialog.Negative : button == "neutral" ? AlertDialog.Neutral : 0;
            if (!dialog.Buttons.ContainsKey(which))
            {
                throw new DeviceException("the dialog has no " + button + " button: " + dialog.Summary);
            }
            dialog.Click(which);
        }

        /// <summary>Back closes a cancelable dialog (a modal one keeps it), denies an open permission prompt, closes a drop-down, else goes to the activity.</summary>
        static void Back()
        {
            AlertDialog dialog = OpenDialog();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Dismiss();
                }
                return;
            }
            if (ActivityThread.PendingAsk != null)
            {
                ActivityThread.Answer(false);
                return;
            }
            if (Top.Focused is AutoCompleteTextView field && field.DropDownShowing)
            {
                field.DismissDropDown();
                return;
            }
            Top.OnBackPressed();
        }

        /// <summary>The top activity's views as an indented tree (plain unnamed layouts are skipped, gone and invisible views shown without their children), then dialogs and prompts.</summary>
        internal static string Screen()
        {
            Activity activity = ActivityThread.Top;
            if (activity == null)
            {
                return "home screen: no activity open";
            }
            var text = new StringBuilder();
            text.Append("activity ").Append(activity.GetType().Name).Append(' ').Append(activity.Content.Width).Append('x').Append(activity.Content.Height);
            text.Append(ActivityThread.KeyboardShown ? " keyboard shown" : "").Append('\n');
            Dump(activity.Content, 0, text);
            foreach (AlertDialog dialog in activity.Dialogs)
            {
                text.Append("dialog: ").Append(dialog.Summary).Append('\n');
                if (dialog.CustomView != null)
                {
                    Dump(dialog.CustomView, 1, text);
                }
            }
            if (ActivityThread.PendingAsk != null)
            {
                text.Append("permission request: ").Append(ActivityThread.PendingAsk).Append(" (allow / deny)\n");
            }
            return text.ToString().TrimEnd('\n');
        }

        static void Dump(View view, int depth, StringBuilder text)
        {
            string name = Name(view);
            string state = view.Visibility == ViewStates.Gone ? " gone" : view.Visibility == ViewStates.Invisible ? " invisible" : "";
            string detail = Detail(view);
            Type type = view.GetType();
            bool plain = name == null && state.Length == 0 && detail.Length == 0
                && (type == typeof(FrameLayout) || type == typeof(LinearLayout) || type == typeof(RelativeLayout));
            if (!plain)
            {
                text.Append(' ', depth * 2);
                if (view.Parent is RecyclerView || view.Parent is ListView)
                {
                    text.Append('[').Append(Enumerable.Range(0, view.Parent.ChildCount).First(i => view.Parent.GetChildAt(i) == view)).Append("] ");
                }
                text.Append(type.Name).Append(name == null ? "" : " " + name).Append(state).Append(detail).Append('\n');
                depth++;
            }
            if (view.Visibility == ViewStates.Visible && view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Dump(group.GetChildAt(i), depth, text);
                }
            }
        }

        static string Detail(View view)
        {
            var detail = new StringBuilder();
            switch (view)
            {
                case CompoundButton button:
                    detail.Append(button.Checked ? " on" : " off").Append(Quote(button.Text));
                    break;
                case AutoCompleteTextView field when field.DropDownShowing:
                    detail.Append(Quote(field.Text)).Append(" drop-down: ").Append(string.Join(", ", Enumerable.Range(0, field.Adapter.Count).Select(i => "[" + i + "] " + field.Adapter.GetItem(i))));
                    break;
                case TextView label:
                    detail.Append(label.Text.Length > 0 ? Quote(label.Text) : view.Hint != null ? " (" + view.Hint + ")" : "");
                    detail.Append(label.TextColor.HasValue ? " color " + label.TextColor.Value : "");
                    break;
                case ImageView image when image.Image != null:
                    detail.Append(" image ").Append(image.Image);
                    break;
                case ProgressBar progress:
                    detail.Append(" progress ").Append(progress.Progress);
                    break;
                case ViewSwitcher switcher:
                    detail.Append(" showing ").Append(switcher.DisplayedChild);
                    break;
                case TabHost tabs:
                    detail.Append(" tab ").Append(tabs.CurrentTab);
                    break;
                case WebView web when web.Url != null:
                    detail.Append(" url ").Append(web.Url).Append(" (").Append(web.Status).Append(')').Append(Quote(web.Title)).Append(web.PageText?.Length > 0 ? " " + web.PageText : "");
                    break;
            }
            if (view.ScrollX != 0 || view.ScrollY != 0)
            {
                detail.Append(" scrolled ").Append(view.ScrollX).Append(',').Append(view.ScrollY);
            }
            if (view.IsFocused)
            {
                detail.Append(" focused");
            }
            if (view.Background.HasValue)
            {
                detail.Append(" background ").Append(view.Background.Value);
            }
            if (view.Drawing?.Calls.Count > 0)
            {
                detail.Append(" drawn: ").Append(string.Join("; ", view.Drawing.Calls));
            }
            return detail.ToString();
        }

        static string Quote(string text)
        {
            return string.IsNullOrEmpty(text) ? "" : " \"" + text.Replace("\n", "\\n") + "\"";
        }
    }
}
