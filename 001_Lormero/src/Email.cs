using System;

public static class Email
{
    /// <summary>
    /// A mailto address with the subject and body escaped for a URL.
    /// </summary>
    public static string GetEmailString(string developerEmail, string subject, string body) =>
        $"mailto:{developerEmail}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}";
}
