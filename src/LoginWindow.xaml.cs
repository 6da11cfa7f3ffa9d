/*
 * Handles the login form by checking the email and password fields, then asking the database
 * through the user_Sp_Login stored procedure whether the pair exists. The password parameter is
 * the KeyEncrypt result, not the typed text. On a match it either shows a hidden main window named
 * TDMSmain or opens a new MainWindow carrying the email, and then closes itself. Every failure is
 * reported in errormessage.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Windows;
using System.Text.RegularExpressions;

namespace _2DTDMScheduler
{
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// One engine serves every login attempt made from this window.
        /// </summary>
        private TDMSLibrary2DSoC.CryptoEngine cryptoEngine = new TDMSLibrary2DSoC.CryptoEngine();

        public LoginWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: an empty email, an email that fails
        /// the pattern, then a password containing a space, a quote, a backtick or a backslash. An
        /// empty password passes these checks.
        /// </summary>
        private void LoginButton(object sender, RoutedEventArgs e)
        {
            if (UserTextBox.Text.Length == 0)
            {
                errormessage.Text = "Enter an email."; UserTextBox.Focus();
            }
            else if (!Regex.IsMatch(UserTextBox.Text, @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"))
            {
                // Selecting the whole text lets the user retype the address at once.
                errormessage.Text = "Enter a valid email."; UserTextBox.Select(0, UserTextBox.Text.Length); UserTextBox.Focus();
            }
            else if (PassTextBox.Password.Contains(" ") || PassTextBox.Password.Contains("'") || PassTextBox.Password.Contains("\"") || PassTextBox.Password.Contains("`") || PassTextBox.Password.Contains("\\"))
            {
                errormessage.Text = "Enter a valid password."; PassTextBox.Focus();
            }
            else
            {
                bool found_main = false;

                DBconnection conn = new DBconnection();
                conn.connection();
                SqlCommand sqlcom = new SqlCommand("user_Sp_Login", conn.con);
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.Parameters.AddWithValue("@UserId", UserTextBox.Text);
                sqlcom.Parameters.AddWithValue("@pass", cryptoEngine.KeyEncrypt(PassTextBox.Password));
                // Only the query is guarded; a closed connection is reported as the database
                // message, any other failure by its own message.
                try
                {
                    // ExecuteScalar returns null when no row comes back, which Convert.ToInt32
                    // turns into 0. Only a result of exactly 1 counts as a match.
                    int retvalue = Convert.ToInt32(sqlcom.ExecuteScalar());
                    if (retvalue == 1)
                    {
                        // search for an existing main window and show it.
                        foreach (Window w in Application.Current.Windows)
                        {
                            // Only an inactive window with this name is reused.
                            if (w.IsActive == false && w.Name == "TDMSmain")
                            {
                                w.Visibility = Visibility.Visible;
                                found_main = true;
                                break;
                            }
                        }
                        if (found_main) Close();
                        else
                        {
                            MainWindow mainWindow = new MainWindow();
                            // USEREMAIL is set before Show, so the main window has it from its
                            // first display.
                            mainWindow.USEREMAIL = UserTextBox.Text;
                            mainWindow.Show();
                            Close();
                        }
                    }
                    else
                    {
                        errormessage.Text = "Sorry! Please enter existing emailid/password.";
                    }
                }
                catch (Exception ex)
                {
                    errormessage.Text = conn.con.State == ConnectionState.Open ? ex.Message : "Cannot connect to Database.";
                }
                finally
                {
                    sqlcom.Dispose();
                    conn.con.Dispose();
                }
            }
        }
    }
}
