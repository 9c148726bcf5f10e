/*
 * Lets the user pick a chip model from a drop-down and, on confirm, hides the main window and
 * opens the matching chip window; two small dialogs show product and support information. Each
 * chip window is owned by the main window and gets two events wired back to it. One opens the
 * support dialog. The other reruns the handler that created the window, so a fresh window of the
 * same kind can be opened. Several models share one window class, told apart by a static
 * ChipSerial value set on that class before the instance is built. The class also holds one static
 * serial port, which PortReset must create before PortOpen or PortClose is called, plus static
 * helpers that convert between bytes, hex text, bit arrays and integers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;

namespace norvatec
{
    /// <summary>
    /// Support.xaml 的交互逻辑
    /// </summary>
    public partial class Support : Window
    {
        public Support()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 确      认
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes only this dialog; the window that owns it is left as it was.
            Close();
        }

        /// <summary>
        /// 跳转公司官网
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it with the default
            // handler for web addresses.
            System.Diagnostics.Process.Start("http://www.chipvendor.example/");
        }
    }

    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 确      认
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 跳转公司官网
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Same behaviour as the Support dialog's link handler.
            System.Diagnostics.Process.Start("http://www.chipvendor.example/");
        }
    }

    public partial class App:Application
    {
    }

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    /// -----------------------------------------------------
    /// /
    /// 主界面
    /// /
    /// -----------------------------------------------------

    public partial class MainWindow : Window
    {
        /// <summary>
        /// One serial port shared by every caller through this static field; it stays null until
        /// PortReset builds it, and each PortReset call replaces it with a new instance.
        /// </summary>
        public static SerialPort Port1 = null;

        public MainWindow()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the window can be made its own binding source once
            // the XAML has been loaded.
            GlobalVariables();

            // Clears any items declared in the XAML so the list holds only the entries added
            // below, in this order.
            ChipsSelect.Items.Clear();
            // The collapsed placeholder does not appear as a row in the open drop-down, but while
            // selected its content is the text shown in the closed box; that text matches no
            // branch in Chips_Selected, so confirming without a choice does nothing.
            ComboBoxItem ChipHead = new ComboBoxItem { Content = "选择芯片", Visibility = Visibility.Collapsed };
            ChipsSelect.Items.Add(ChipHead);
            // Plain strings become the item text, and Chips_Selected compares ChipsSelect.Text
            // against exactly these strings, so adding a model needs both an entry here and a
            // matching branch there.
            ChipsSelect.Items.Add("RX1902");
            ChipsSelect.Items.Add("RX1912");
            ChipsSelect.Items.Add("RX1922");
            ChipsSelect.Items.Add("RX3601");
            ChipsSelect.Items.Add("RX3603");
            ChipsSelect.Items.Add("RX3605D");
            ChipsSelect.Items.Add("RX3700");
            ChipsSelect.Items.Add("RX3701");
            ChipsSelect.Items.Add("RX3705");
            ChipsSelect.Items.Add("RX3706");
            ChipsSelect.Items.Add("RX3707");
            ChipsSelect.Items.Add("RX3708");
            ChipsSelect.Items.Add("RX3812");
            ChipsSelect.Items.Add("RX3901");
            ChipsSelect.Items.Add("RX3902B");
            ChipsSelect.Items.Add("RX6001B");
            ChipsSelect.Items.Add("RX6003");
            ChipsSelect.Items.Add("RX6005");
            // Index 0 is the hidden placeholder, so the box starts with no real model chosen.
            ChipsSelect.SelectedIndex = 0;
            // Wired in code, and each click dispatches on whatever text is current at that moment.
            Confirm.Click += Chips_Selected;
        }
        #region "----------------------------选择芯片命令----------------------------"
        /// <summary>
        /// 选择芯片型号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chips_Selected(object sender, RoutedEventArgs e)
        {
            // Each test is a separate if, not else-if, but the compared strings are all different,
            // so at most one handler runs per click; the order of the tests has no effect.
            if (ChipsSelect.Text == "RX1902")
            {
                RX1902_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX1912")
            {
                RX1912_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX1922")
            {
                RX1922_Select_Click(sender,e);
            }
            if (ChipsSelect.Text == "RX3700")
            {
                this.RX3700_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3701")
            {
                this.RX3701B_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3705")
            {
                this.RX3705B_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3706")
            {
                this.RX3702C_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3707")
            {
                this.RX3707_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3708")
            {
                this.RX3708_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3902B")
            {
                this.RX3902B_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX6001B")
            {
                this.RX6001B_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX6003")
            {
                this.RX6003_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX6005")
            {
                this.RX6005_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3601")
            {
                this.RX3601_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3603")
            {
                this.RX3603_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3605D")
            {
                this.RX3605D_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3901")
            {
                this.RX3901_Select_Click(sender, e);
            }
            if (ChipsSelect.Text == "RX3812")
            {
                this.RX3812_Select_Click(sender, e);
            }
        }
        #endregion
        #region "--------------设置全局变量--------------"
        /// <summary>
        /// 声明全局变量
        /// </summary>
        public void GlobalVariables()
        {
            // Makes the window the source for the bindings declared in its own XAML.
            this.DataContext = this;
            // Stored in a static property, so once a MainWindow has been constructed any code can
            // read it as MainWindow.Version.
            Version = "Version 3.6.4";//版本号
        }
        public static string Version { get; set; }//版本号

        /// <summary>
        /// The three contact properties are assigned only in Support_Click and hold null until
        /// then.
        /// </summary>
        public static string Support_Address { get; set; }//技术支持地址

        public static string Support_TEL { get; set; }//技术支持电话

        public static string Support_Email { get; set; }//技术支持邮箱
        #endregion
        #region 帮助-软件信息
        
        /// <summary>
        /// 关于该版本的信息
        /// </summary>
        private void About_Click(object sender, RoutedEventArgs e)
        {
            // Show is modeless, so the main window stays usable; every click builds a new About
            // window, so repeated clicks open several.
            new About()
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = this
            }.Show();
        }

        /// <summary>
        /// 技术支持
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            // The contact fields are written only while the main window is visible. When a chip
            // window raises its support event, the main window is hidden and the fields keep
            // whatever values they already held.
            if (this.Visibility != Visibility.Hidden)
            {
                Support_Address = "示例市示例区示例路1号";
                Support_TEL = "000-00000000";
                Support_Email = "support@chipvendor.example";
            }

            // The dialog is owned by the main window even when the call comes through a chip
            // window's event, because this always refers to the main window here.
            new Support()
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = this
            }.Show();
        }
        #endregion
        #region
        #region 1902
        /// <summary>
        /// 芯片版本-RX1902
        /// </summary>
        private void RX1902_Select_Click(object sender, RoutedEventArgs e)
        {
            // Hiding instead of closing keeps the main window alive, both as owner of the new
            // window and as target of the events wired below.
            this.Visibility = Visibility.Hidden;
            // RX1902_Function serves RX1902 (0) and RX1912 (1). The static is set before
            // construction so the new instance can read it from its constructor on. It keeps this
            // value until another handler overwrites it.
            norvatec.RX1902_Function.ChipSerial = 0;//芯片序列

            // Every call builds a new window; nothing here closes one opened earlier.
            var RX1902_Win = new RX1902_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            // Show returns at once, so the subscriptions below are made right after the window
            // appears.
            RX1902_Win.Show();
            
            // Lets the chip window open the support dialog through the main window.
            RX1902_Win.support_Click += this.Support_Click;
            // Subscribes this same handler, so when the chip window raises the event a new RX1902
            // window is built with ChipSerial set to 0 again.
            RX1902_Win.RX1902_select_click += this.RX1902_Select_Click;
        }
        /// <summary>
        /// 芯片版本-RX1912
        /// </summary>
        private void RX1912_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // Same window class as RX1902, told apart by ChipSerial 1.
            norvatec.RX1902_Function.ChipSerial = 1;//芯片序列

            var RX1912_Win = new RX1902_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX1912_Win.Show();

            RX1912_Win.support_Click += this.Support_Click;
            // Raising this event reruns RX1912_Select_Click, which sets ChipSerial back to 1
            // before building the next window.
            RX1912_Win.RX1912_select_click += this.RX1912_Select_Click;
        }
        #endregion
        #region 1922
        /// <summary>
        /// 芯片版本-RX1922
        /// </summary>
        private void RX1922_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            // RX1922 has its own window class, so no ChipSerial value is written first.
            var RX1922_Win = new RX1922_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX1922_Win.Show();

            RX1922_Win.support_Click += this.Support_Click;
            RX1922_Win.RX1922_select_click += this.RX1922_Select_Click;
        }
        #endregion
        #region 3700
        /// <summary>
        /// 芯片版本-RX3700
        /// </summary>
        private void RX3700_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            // RX3700 likewise has its own class with no static set beforehand.
            var RX3700_Win = new RX3700_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3700_Win.Show();

            RX3700_Win.support_Click += this.Support_Click;
            RX3700_Win.RX3700_select_click += this.RX3700_Select_Click;
        }
        #endregion
        #region 3701
        /// <summary>
        /// 芯片版本-RX3701
        /// </summary>
        private void RX3701B_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            var RX3701B_Win = new RX3701B_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };
            RX3701B_Win.Show();
            RX3701B_Win.support_Click += this.Support_Click;
            RX3701B_Win.RX3701B_select_click += this.RX3701B_Select_Click;
        }
        #endregion
        #region 3705
        /// <summary>
        /// 芯片版本-RX3705
        /// </summary>
        private void RX3705_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            RX3705_Function RX3705_Win = new RX3705_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };
            RX3705_Win.Show();
            RX3705_Win.support_Click += this.Support_Click;
            RX3705_Win.RX3705_select_click += this.RX3705_Select_Click;
        }
        #endregion
        #region RX3705B
        /// <summary>
        /// 芯片版本-RX3705B
        /// </summary>
        private void RX3705B_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // RX3705B_Function is shared: this handler writes 0 and RX3707_Select_Click writes 1.
            // Whichever ran last decides what a newly built instance reads.
            RX3705B_Function.ChipSerial = 0;

            var RX3705B_Win = new RX3705B_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3705B_Win.Show();

            RX3705B_Win.support_Click += this.Support_Click;
            RX3705B_Win.RX3705B_select_click += this.RX3705B_Select_Click;
        }
        #endregion
        #region 3707
        /// <summary>
        /// 芯片版本-RX3707
        /// </summary>
        private void RX3707_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // Value 1 on the same class that RX3705B_Select_Click sets to 0.
            RX3705B_Function.ChipSerial = 1;//芯片序列

            var RX3707_Win = new RX3705B_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3707_Win.Show();

            RX3707_Win.support_Click += this.Support_Click;
            // This window's RX3707_select_click event is subscribed, not the RX3705B_select_click
            // event used above, so the event wired depends on which handler built the window.
            RX3707_Win.RX3707_select_click += this.RX3707_Select_Click;
        }
        #endregion
        #region 3706
        /// <summary>
        /// 芯片版本-RX3706
        /// </summary>
        private void RX3706_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // RX3702B_Function is shared: 0 here, 1 in RX3708_Select_Click.
            RX3702B_Function.ChipSerial = 0;//芯片序列

            var RX3706_Win = new RX3702B_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3706_Win.Show();

            RX3706_Win.support_Click += this.Support_Click;
            RX3706_Win.RX3706_select_click += this.RX3706_Select_Click;
        }
        #endregion
        #region 3702C
        /// <summary>
        /// 芯片版本-RX3702C
        /// </summary>
        private void RX3702C_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // All three statics are reset before construction, so each new window starts from
            // ChipSerial 0, DVDD_IO_index 0 and initialzed false, whatever was stored in them
            // before.
            RX3702C_Function.ChipSerial = 0;//芯片序列
            RX3702C_Function.DVDD_IO_index = 0;//DVDD_IO序列
            RX3702C_Function.initialzed = false;

            var RX3702C_Win = new RX3702C_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3702C_Win.Show();

            RX3702C_Win.support_Click += this.Support_Click;
            RX3702C_Win.RX3702C_select_click += this.RX3702C_Select_Click;
        }
        #endregion
        #region 3812
        /// <summary>
        /// 芯片版本-RX3812
        /// </summary>
        private void RX3812_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // RX3812_Function is written only with 0 in this class.
            RX3812_Function.ChipSerial = 0;//芯片序列

            var RX3812_Win = new RX3812_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3812_Win.Show();

            RX3812_Win.support_Click += this.Support_Click;
            RX3812_Win.RX3812_select_click += this.RX3812_Select_Click;
        }
        #endregion
        #region 3708
        /// <summary>
        /// 芯片版本-RX3708
        /// </summary>
        private void RX3708_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // Value 1 on the class that RX3706_Select_Click sets to 0.
            RX3702B_Function.ChipSerial = 1;//芯片序列

            var RX3708_Win = new RX3702B_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3708_Win.Show();

            RX3708_Win.support_Click += this.Support_Click;
            RX3708_Win.RX3708_select_click += this.RX3708_Select_Click;
        }
        #endregion
        #region 3902B
        /// <summary>
        /// 芯片版本-RX3902B
        /// </summary>
        private void RX3902B_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            var RX3902B_Win = new RX3902B_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3902B_Win.Show();

            RX3902B_Win.support_Click += this.Support_Click;
            RX3902B_Win.RX3902B_select_click += this.RX3902B_Select_Click;
        }
        #endregion
        #region 6001B
        /// <summary>
        /// 芯片版本-RX6001B
        /// </summary>
        private void RX6001B_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // RX6001_Function is shared with RX6003, which writes 1 in RX6003_Select_Click.
            RX6001_Function.ChipSerial = 0;//芯片序列

            var RX6001B_Win = new RX6001_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX6001B_Win.Show();

            RX6001B_Win.support_Click += this.Support_Click;
            RX6001B_Win.RX6001B_select_click += this.RX6001B_Select_Click;
        }
        #endregion
        #region 6003
        /// <summary>
        /// 芯片版本-RX6003
        /// </summary>
        private void RX6003_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // Value 1 on the same class that RX6001B_Select_Click sets to 0.
            RX6001_Function.ChipSerial = 1;//芯片序列

            var RX6003_Win = new RX6001_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX6003_Win.Show();

            RX6003_Win.support_Click += this.Support_Click;
            RX6003_Win.RX6003_select_click += this.RX6003_Select_Click;
        }
        #endregion
        #region 6005
        /// <summary>
        /// 芯片版本-RX6005
        /// </summary>
        private void RX6005_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            // Only this handler writes RX6005_Function.ChipSerial here, and it always writes 0.
            RX6005_Function.ChipSerial = 0;//芯片序列

            var RX6005_Win = new RX6005_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX6005_Win.Show();
            
            RX6005_Win.support_Click += this.Support_Click;
            RX6005_Win.RX6005_select_click += this.RX6005_Select_Click;
        }
        #endregion
        #region 3601
        /// <summary>
        /// 芯片版本-RX3601
        /// </summary>
        private void RX3601_Select_Click(object sender, RoutedEventArgs e)
        {
            // RX3601, RX3603, RX3605D and RX3901 each have their own class, so no static is set
            // before construction.
            this.Visibility = Visibility.Hidden;

            var RX3601_Win = new RX3601_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3601_Win.Show();

            RX3601_Win.support_Click += this.Support_Click;
            RX3601_Win.RX3601_select_click += this.RX3601_Select_Click;
        }
        #endregion
        #region 3603
        /// <summary>
        /// 芯片版本-RX3603
        /// </summary>
        private void RX3603_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            var RX3603_Win = new RX3603_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3603_Win.Show();

            RX3603_Win.support_Click += this.Support_Click;
            RX3603_Win.RX3603_select_click += this.RX3603_Select_Click;
        }
        #endregion
        #region 3605D
        /// <summary>
        /// 芯片版本-RX3605D
        /// </summary>
        private void RX3605D_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            var RX3605D_Win = new RX3605D_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3605D_Win.Show();

            RX3605D_Win.support_Click += this.Support_Click;
            RX3605D_Win.RX3605D_select_click += this.RX3605D_Select_Click;
        }
        #endregion
        #region 3901
        /// <summary>
        /// 芯片版本-RX3901
        /// </summary>
        private void RX3901_Select_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

            var RX3901_Win = new RX3901_Function()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = this
            };

            RX3901_Win.Show();

            RX3901_Win.support_Click += this.Support_Click;
            RX3901_Win.RX3901_select_click += this.RX3901_Select_Click;
        }
        #endregion
        #endregion

        #region 操作-退出
        /// <summary>
        /// 正常退出
        /// </summary>
        private void FormClosed(object sender, EventArgs e)
        {
            // Environment.Exit ends the whole process with exit code 0, taking down the hidden
            // main window and any open chip or dialog windows without waiting for them to close.
            System.Environment.Exit(0);
        }

        /// <summary>
        /// 点击菜单[退出]
        /// </summary>
        private void Menu_Exit_Click(object sender, RoutedEventArgs e)
        {
            // The Exit menu item goes through the same path as closing the window.
            FormClosed(sender, e);
        }
        #endregion

        #region--------------串口属性--------------
        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="Switch">操作位</param>
        /// <returns></returns>
        public static bool PortOpen(bool Switch)
        {
            // Any exception from Open is swallowed, and success is judged only by IsOpen
            // afterwards. A port that is already open makes Open throw but still reports "串口已打开"
            // and returns true. A busy or invalid port name ends in the failure message.
            try
            {
                // Port1 must have been created by PortReset before this call.
                Port1.Open();
            }
            catch
            {
            }

            if (Port1.IsOpen)
            {
                MessageBox.Show("串口已打开");
                // true means the port is open after the call.
                return true;
            }
            else
            {
                MessageBox.Show("串口被占用或无效");
                return false;
            }
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <param name="Switch">操作位</param>
        public static bool PortClose(bool Switch)
        {
            try
            {
                // Close is wrapped the same way, and the outcome is read from IsOpen rather than
                // from exceptions.
                Port1.Close();
            }
            catch
            {
            }

            if (!Port1.IsOpen)
            {
                MessageBox.Show("串口已关闭");
                // The return value is the port's open state after the call, not a success flag:
                // false means it closed, true means it is still open.
                return false;
            }
            else
            {
                MessageBox.Show("串口关闭失败");
                return true;
            }
        }

        /// <summary>
        /// 重置串口属性
        /// </summary>
        public static void PortReset(string PortName)
        {
            // A new SerialPort object is built on every call; these settings take effect when it
            // is next opened.
            Port1 = new SerialPort(PortName);
            // 9600 baud, no parity, one stop bit and 8 data bits, the common 8N1 framing.
            Port1.BaudRate = 9600;
            Port1.Parity = Parity.None;
            Port1.StopBits = StopBits.One;
            Port1.DataBits = 8;
            // DataReceived is raised only once at least 8 bytes wait in the input buffer.
            Port1.ReceivedBytesThreshold = 8;
            // A Read with no data ready throws TimeoutException after 100 ms.
            Port1.ReadTimeout = 100;
        }
        #endregion
        #region 进制转换相关
        /// <summary>
        ///  byte数组转16进制字符串
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            // A null array gives an empty string instead of throwing; an empty array gives the
            // same.
            string hexString = string.Empty;
            if (bytes != null)
            {
                System.Text.StringBuilder strB = new System.Text.StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    // X2 writes two uppercase digits per byte, so {0x0A, 0xFF} becomes "0AFF" and
                    // the length is always twice the byte count.
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }
        
        /// <summary>
        ///  byte数组转16进制值,没有高位补0
        /// </summary>
        public static string ToHexString1(byte[] bytes)
        {
            string hexString = string.Empty;
            if (bytes != null)
            {
                System.Text.StringBuilder strB = new System.Text.StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    // X1 only sets a minimum of one digit. Bytes below 0x10 give one digit and the
                    // rest give two: {0x0A, 0xFF} becomes "AFF", and {0x01, 0x23} becomes "123".
                    strB.Append(bytes[i].ToString("X1"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }

        /// <summary>
        ///  16进制值(一位长度)转2进制,高位补0
        /// <param name="hex">16进制值</param>
        /// <param name="bt">转化为2进制之后的位数</param>
        /// </summary>
        public static int[] HexToBin(string hex, int bt)
        {
            // Parses the hex text to an int, writes it in base 2 and pads it on the left with
            // zeros to bt characters: "A" with 4 gives "1010". If the binary text is longer than
            // bt, only its first bt characters are read: "1F" with 4 gives "11111", read as
            // [1,1,1,1]. Text that is not hex throws FormatException.
            string data = Convert.ToString(Convert.ToInt32(hex, 16), 2).ToString().PadLeft(bt, '0');
            int[] hex2bin1 = new int[bt];
            // Index 0 holds the most significant bit: "A" with 4 gives [1,0,1,0].
            for (int j = 0; j < bt; j++)
            {
                if (data.Substring(j, 1) == "0")
                {
                    hex2bin1[j] = 0;
                }
                else
                {
                    hex2bin1[j] = 1;
                }
            }
            return hex2bin1;
        }

        /// <summary>
        ///  16进制值(一位长度)转2进制,高位补0
        /// <param name="hex">16进制值</param>
        /// <param name="bt">转化为2进制之后的位数</param>
        /// </summary>
        public static int[] HexToBin_up(string hex, int bt)
        {
            string data = Convert.ToString(Convert.ToInt32(hex, 16), 2).ToString().PadLeft(bt, '0');
            int[] hex2bin1 = new int[bt];
            for (int j = 0; j < bt; j++)
            {
                // Same bits stored in reverse, with index 0 the least significant: "A" with 4
                // gives [0,1,0,1], and "1" with 4 gives [1,0,0,0].
                if (data.Substring(j, 1) == "0")
                {
                    hex2bin1[bt - 1 - j] = 0;
                }
                else
                {
                    hex2bin1[bt - 1 - j] = 1;
                }
            }
            return hex2bin1;
        }


        /// <summary>
        /// 将整数转为逻辑值
        /// </summary>
        public static bool Int2Bool(int integer)
        {
            // Any non-zero value, negatives included, maps to true.
            if (integer == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 二进制数转成十进制
        /// </summary>
        /// <param name="bin"></param>
        /// <returns></returns>
        public static int BinToDec(params int[] bin)
        {
            // An empty argument list returns 0.
            int sum = 0;
            for (int i = 0; i < bin.Length; i++)
            {
                // Index 0 has the highest weight, matching HexToBin's order: [1,0,1,0] gives
                // 8+0+2+0 = 10. Elements are not checked to be 0 or 1, so [2,1] gives 5. Math.Pow
                // works in double, and each partial sum is cast back to int.
                sum = (int)(sum + bin[i] * Math.Pow(2, bin.Length - 1 - i));
            }
            return sum;
        }
        #endregion
    }
}
