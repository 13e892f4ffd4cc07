using System;
using System.Net;
using System.Net.Mime;
using System.Net.Mail;
using System.Net.Security;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// Sends feedback mail with one PNG attachment from and to the same account over SMTP with SSL.
/// </summary>
public class MailHelper
{
    //发送邮箱账户，和授权码
    // GAME_SMTP_ACCOUNT and GAME_SMTP_AUTH_CODE set them; the values here are the defaults.
    private static readonly string mEmailAcount = Environment.GetEnvironmentVariable("GAME_SMTP_ACCOUNT") ?? "feedback@mail.example";
    private static readonly string mEmailPassword = Environment.GetEnvironmentVariable("GAME_SMTP_AUTH_CODE") ?? "YOUR_SMTP_AUTH_CODE";

    //发送邮件
    public static void SendMail(string subject, string body, byte[] attachment, int index, ulong steamId, Action<bool, string, int> onSend)
    {
        //收件箱，
        MailMessage mailMessage = new MailMessage();

        //设置发件人
        MailAddress fromAddress = new MailAddress(mEmailAcount);
        // The same address is both sender and recipient.
        mailMessage.From = fromAddress;

        //设置收件人
        mailMessage.To.Add(mEmailAcount);

        //邮件标题
        mailMessage.Subject = subject;

        //标题编码
        mailMessage.SubjectEncoding = Encoding.UTF8;

        //邮件内容
        mailMessage.Body = body;
            
        //正文编码
        mailMessage.BodyEncoding = Encoding.UTF8;

        //邮件优先级
        mailMessage.Priority = MailPriority.Normal;

        //邮件附件
        Attachment att = new Attachment(new System.IO.MemoryStream(attachment), steamId.ToString() + "_" + (index+1).ToString() + "_img.png");
        // The attachment is named steamId_index+1_img.png, so index 0 with id 42 gives 42_0+1 as
        // 42_1_img.png; attachment must not be null.
        mailMessage.Attachments.Add(att);

        //SMTP服务器发送
        // GAME_SMTP_HOST and GAME_SMTP_PORT point the mail at another server, such as a receiver on this machine.
        SmtpClient client = new SmtpClient(Environment.GetEnvironmentVariable("GAME_SMTP_HOST") ?? "smtp.qq.com", int.Parse(Environment.GetEnvironmentVariable("GAME_SMTP_PORT") ?? "25"))
        {
            Credentials = new NetworkCredential(mEmailAcount, mEmailPassword)//邮箱账号密码
        };

        //启用SSL加密连接
        client.EnableSsl = true;
        //发送方式
        client.DeliveryMethod = SmtpDeliveryMethod.Network;
        // This handler runs when the asynchronous send ends, not on Unity's main thread
        // guaranteed, and touches scene objects from there.
        client.SendCompleted += new System.Net.Mail.SendCompletedEventHandler((object sender, System.ComponentModel.AsyncCompletedEventArgs arg) => {

            //Error 为 null时则证明成功了
            bool isSuccess = arg.Error == null;

            if (!isSuccess)
            {
                Debug.LogError(arg.Error);
                // An ErrorLog object with a Text must exist in the scene, otherwise this throws
                // inside the callback.
                GameObject.Find("ErrorLog").GetComponent<Text>().text = arg.Error.ToString();
            }

            if(onSend != null)
            {
                Debug.Log("调用回调函数");
                // The callback gets success, the subject and the original zero-based index so the
                // caller can match the reply to its request.
                onSend(isSuccess, subject, index);
            }
            
            // The send has ended: the message (with its attachment stream) and the client are released.
            mailMessage.Dispose();
            client.Dispose();
            return;
        });

        //邮件发送
        string userToken = null;//可以为null
        // Returns at once; success or failure is only known through SendCompleted.
        client.SendAsync(mailMessage, userToken);
    }

    //验证邮箱格式是否合法
    public static bool IsEmail(string email)
    {
        // Only the empty string is rejected here; a null email throws at Trim.
        if (email == "")
        {
            return false;
        }
        // Trimming happens after the empty check, so an all-space input reaches the pattern and
        // fails there.
        email = email.Trim();
        // Requires a local part starting and ending with a letter or digit, one or more dotted
        // domain labels, and a final 2 to 9 letter suffix.
        string emailPattern = "^([0-9a-zA-Z]([-.\\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,9})$";
        return Regex.IsMatch(email, emailPattern);
    }
}
