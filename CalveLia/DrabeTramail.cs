/*
 * Sends one HTML email through an SMTP server, logging in with the given username and password.
 */
using System.Net;
using System.Net.Mail;
using System.Text;

namespace CalveLia
{
    public class DrabeTramail
    {
        public void sendmail(string server, string username, string password, string toaddr, string title, string body)
        {
            SmtpClient client = new SmtpClient(server);
            client.UseDefaultCredentials = false;
            client.Credentials = new NetworkCredential(username, password);
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            
            // The username is also the From address, so it must be a valid email address or this
            // constructor throws.
            MailMessage message = new MailMessage(username, toaddr, title, body);
            message.BodyEncoding = Encoding.UTF8;
            message.IsBodyHtml = true;
        
            client.Send(message);
        }
    }
}
