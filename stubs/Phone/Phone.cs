// Stand-in for a phone (no device or platform renderer runs here): it creates the App, shows its
// MainPage, sends Appearing and Disappearing as pages show and hide, prints the shown page as text
// and taps what is on screen, all on its main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using HSMetaDetector.ViewModels;
using ReactiveUI.XamForms;
using Xamarin.Forms;

namespace HSMetaDetector.Stubs
{
    public class Phone
    {
        private RoutedViewHost host;

        public Phone(string apiAddress)
        {
            PhonePlatform.Init();
            ClassSelectorViewModel.ApiAddress = apiAddress;
            OnMain(() =>
            {
                host = (RoutedViewHost)new App().MainPage;
                host.Pushed += (sender, e) =>
                {
                    var stack = host.Navigation.NavigationStack;
                    if (stack.Count > 1)
                        stack[stack.Count - 2].SendDisappearing();
                    e.Page.SendAppearing();
                };
                host.Popped += (sender, e) =>
                {
                    e.Page.SendDisappearing();
                    host.CurrentPage.SendAppearing();
                };
                host.SendAppearing();
                return 0;
            });
            WaitUntilIdle();
        }

        /// <summary>
        /// Taps the visible button, tab, switch (by its label) or list row (by the start of its
        /// text) named so, or goes back; then waits until the app is idle.
        /// </summary>
        public void Tap(string name)
        {
            OnMain(() =>
            {
                if (name == "back")
                {
                    // Going back pops through the NavigationPage, as its navigation-bar arrow
                    // does; OnBackButtonPressed, which an Android hardware back key calls, is not
                    // run here.
                    host.PopAsync();
                    return 0;
                }
                if (host.CurrentPage is TabbedPage tabs && tabs.Children.FirstOrDefault(t => t.Title == name) is Page tab)
                {
                    tabs.CurrentPage = tab;
                    return 0;
                }
                var shown = Visible(ShownPage()).ToList();
                if (shown.OfType<Button>().FirstOrDefault(b => b.Text == name) is Button button)
                {
                    ((IButtonController)button).SendClicked();
                    return 0;
                }
                if (shown.OfType<Label>().FirstOrDefault(l => l.Text == name)?.Parent is Layout<View> row && row.Children.OfType<Switch>().FirstOrDefault() is Switch toggle)
                {
                    toggle.IsToggled = !toggle.IsToggled;
                    return 0;
                }
                foreach (var list in shown.OfType<ListView>())
                {
                    var item = Rows(list).FirstOrDefault(r => r.text.StartsWith(name)).item;
                    if (item != null)
                    {
                        // A row is chosen by setting SelectedItem, which raises ItemSelected but
                        // not ItemTapped; a tap on a device raises both when a new row is tapped.
                        list.SelectedItem = item;
                        return 0;
                    }
                }
                throw new ArgumentException($"Nothing on screen is named \"{name}\".");
            });
            WaitUntilIdle();
        }

        /// <summary>
        /// The shown page as text: its title, its tabs, then its visible labels, buttons, switches
        /// and list rows.
        /// </summary>
        public string Screen() => OnMain(Render);

        private string Render()
        {
            var lines = new List<string> { $"== {host.CurrentPage.Title} ==" };
            if (host.CurrentPage is TabbedPage tabs)
                lines.Add($"tabs: {string.Join(" | ", tabs.Children.Select(t => t.Title))} (shown: {tabs.CurrentPage.Title})");
            foreach (var element in Visible(ShownPage()))
            {
                switch (element)
                {
                    case Label label:
                        lines.Add(label.Text);
                        break;
                    case Button button:
                        lines.Add($"[{button.Text}]");
                        break;
                    case Switch toggle:
                        lines.Add($"switch: {(toggle.IsToggled ? "on" : "off")}");
                        break;
                    case ActivityIndicator indicator when indicator.IsRunning:
                        lines.Add("(loading)");
                        break;
                    case ListView list:
                        lines.AddRange(Rows(list).Select(r => $"  - {r.text}"));
                        break;
                }
            }
            return string.Join(Environment.NewLine, lines);
        }

        private Page ShownPage() => host.CurrentPage is TabbedPage tabs ? tabs.CurrentPage : host.CurrentPage;

        private static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is ListView)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var shown in Visible(child))
                    yield return shown;
        }

        private static IEnumerable<(object item, string text)> Rows(ListView list)
        {
            foreach (var item in (IEnumerable)list.ItemsSource ?? new object[0])
            {
                var cell = (ViewCell)list.ItemTemplate.CreateContent();
                cell.BindingContext = item;
                yield return (item, string.Join(" ", Visible(cell.View).OfType<Label>().Select(l => l.Text)));
            }
        }

        /// <summary>
        /// Waits until no loading indicator runs, the navigation has settled and the screen has
        /// stayed the same for a moment.
        /// </summary>
        private void WaitUntilIdle()
        {
            string last = null;
            var stableFor = 0;
            var deadline = DateTime.Now.AddSeconds(60);
            while (stableFor < 4 && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
                var screen = OnMain(() => Busy() ? null : Render());
                stableFor = screen != null && screen == last ? stableFor + 1 : 0;
                last = screen;
            }
        }

        private bool Busy()
        {
            return host.Navigation.NavigationStack.Count != host.Router.NavigationStack.Count
                || Visible(ShownPage()).OfType<ActivityIndicator>().Any(i => i.IsRunning);
        }

        private static T OnMain<T>(Func<T> action)
        {
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                PhonePlatform.MainThread.Schedule(() =>
                {
                    try { result = action(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                throw error;
            return result;
        }
    }
}
