using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Mime;

namespace Emailing
{
    /// <summary>
    /// E-mail notices that a schedule, a floorplan or a HotSpot run has ended. The SMTP server and
    /// the delivery method come from App.config (system.net/mailSettings).
    /// </summary>
    public class EmailNotifications
    {
        private readonly string title;
        private readonly string signature;

        /// <param name="title">Heading of every notice.</param>
        /// <param name="signature">Text closing every notice; empty for none.</param>
        public EmailNotifications(string title, string signature)
        {
            this.title = title;
            this.signature = signature;
        }

        /// <summary>
        /// Sends an HTML notice. values holds, in order: the image (a path under the program's
        /// folder, shown inline), the sender title, the user name, the tool title, the design name
        /// and the design folder. A failure to send throws.
        /// </summary>
        /// <param name="message">Extra text shown under the notice; empty for none.</param>
        /// <param name="cc">Address that gets a copy; empty for none.</param>
        public void SendNotificationEmail(string message, string fromAddress, string fromName, string toAddress, string cc, string subject, string[] values)
        {
            string imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, values[0].TrimStart('/', '\\'));
            bool hasImage = File.Exists(imagePath);
            string html = "<html><body>"
                + (hasImage ? "<img src=\"cid:logo\" alt=\"" + values[1] + "\"/>" : "")
                + "<h2>" + title + "</h2>"
                + "<p>Dear " + values[2] + ",</p>"
                + "<p>" + values[3] + " has finished: " + subject + ".</p>"
                + "<p>Design: <b>" + values[4] + "</b><br/>Folder: " + values[5] + "</p>"
                + (message.Length > 0 ? "<p>" + message + "</p>" : "")
                + (signature.Length > 0 ? "<p>" + signature + "</p>" : "")
                + "<p>" + values[1] + "</p></body></html>";

            using (var mail = new MailMessage(new MailAddress(fromAddress, fromName), new MailAddress(toAddress)))
            using (var client = new SmtpClient())
            {
                // The delivery method is applied here too, for runtimes that read only the server.
                var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                if (settings != null && settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.DeliveryMethod = settings.DeliveryMethod;
                    client.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                }
                mail.Subject = subject;
                if (cc.Length > 0) mail.CC.Add(cc);
                AlternateView view = AlternateView.CreateAlternateViewFromString(html, null, MediaTypeNames.Text.Html);
                if (hasImage)
                    view.LinkedResources.Add(new LinkedResource(imagePath, "image/png") { ContentId = "logo" });
                mail.AlternateViews.Add(view);
                client.Send(mail);
            }
        }
    }
}
