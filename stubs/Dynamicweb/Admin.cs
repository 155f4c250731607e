// Stand-in for the Dynamicweb platform's API: the admin ribbon controls and scheduled tasks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI;

namespace Dynamicweb.Controls
{
    public class RibbonBarDataContext
    {
        public object DataSource { get; set; }
    }

    public class RibbonBar
    {
        public RibbonBarDataContext DataContext { get; } = new RibbonBarDataContext();
        public List<RibbonBarGroup> Groups { get; } = new List<RibbonBarGroup>();

        public RibbonBarGroup CreateGroup(string name, string text)
        {
            var group = new RibbonBarGroup { Name = name, Text = text };
            Groups.Add(group);
            return group;
        }
    }

    public class RibbonBarGroup
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonBarButton> Items { get; } = new List<RibbonBarButton>();

        public void AddItem(RibbonBarButton button) => Items.Add(button);
    }

    public class RibbonBarButton : IDisposable
    {
        public string Text { get; set; }
        public Core.UI.Icons.KnownIcon Icon { get; set; }
        public bool ShowWait { get; set; }
        public bool EnableServerClick { get; set; }
        public bool Disabled { get; set; }
        public string OnClientClick { get; set; }
        public event EventHandler<EventArgs> Click;

        /// <summary>The host's part: a click on an enabled server-click button raises Click.</summary>
        public void PerformClick()
        {
            if (EnableServerClick && !Disabled) Click?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose() { }
    }
}

namespace Dynamicweb.Controls.Extensibility
{
    public abstract class RibbonBarAddIn
    {
        protected RibbonBarAddIn(RibbonBar ribbon) { Ribbon = ribbon; }
        public RibbonBar Ribbon { get; }
        public abstract void Load();
        public virtual void Render(HtmlTextWriter writer) { }
    }
}

namespace Dynamicweb.Scheduling
{
    public enum ActivationVariant { Manual, Startup, Interval }

    /// <summary>A scheduled task: an add-in type with its parameter XML.</summary>
    public class Task
    {
        public int ID { get; private set; }
        public string Name { get; set; }
        public string Assembly { get; set; }
        public ActivationVariant Activation { get; set; }
        public string AddInSettings { get; set; }

        /// <summary>
        /// Only a task's first save does anything in this stub, where it assigns the ID. The
        /// platform's Save also stores later changes to a task that already exists.
        /// </summary>
        public void Save()
        {
            if (ID == 0) ID = Site.Add(this);
        }

        public static string MakeSafeFileName(string name) => string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
    }

    public class TaskCollection : IEnumerable<Task>
    {
        public IEnumerator<Task> GetEnumerator() => Site.List<Task>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
