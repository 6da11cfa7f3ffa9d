/*
 * Code-behind for a taskbar notification window built on TaskbarNotifier. It keeps a list of
 * NotifyObject items. Clicking an item's hyperlink shows that item's title and stored path in a
 * message box, and the hide button forces the window hidden.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WPFTaskbarNotifier;

namespace _2DTDMScheduler
{
    /// <summary>
    /// Interaction logic for TDMSchedulerTaskbarNotifier.xaml
    /// </summary>
    public partial class TDMSchedulerTaskbarNotifier : TaskbarNotifier
    {
        #region Fields

        private ObservableCollection<NotifyObject> notifyContent;

        #endregion Fields

        #region Constructors

        public TDMSchedulerTaskbarNotifier()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The list is created on first read if none was set, so readers never get null. A null
        /// assigned later is replaced by a new empty list on the next read.
        /// </summary>
        public ObservableCollection<NotifyObject> NotifyContent
        {
            get
            {
                if (this.notifyContent == null)
                {
                    this.NotifyContent = new ObservableCollection<NotifyObject>();
                }
                return notifyContent;
            }
            set { this.notifyContent = value; }
        }

        #endregion Properties

        #region Methods

        #region Event Handling

        private void Item_Click(object sender, EventArgs e)
        {
            // The item comes from the hyperlink's Tag. Clicks from other senders, or from
            // hyperlinks whose Tag is not a NotifyObject, do nothing.
            Hyperlink item = sender as Hyperlink;
            if (item == null)
            {
                return;
            }
            var notify = item.Tag as NotifyObject;
            if (notify != null)
            {
                MessageBox.Show("Project path of SoC " + notify.Title + ": " + notify.SOCPATH);
            }
        }

        private void HideButton_Click(object sender, EventArgs e)
        {
            // Hides the window through the base TaskbarNotifier's ForceHidden.
            this.ForceHidden();
        }

        #endregion Event Handling

        #endregion Methods
    }
}
