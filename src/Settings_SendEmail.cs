/// <summary>
/// Holds static recipient addresses and the URL of the server script that SendEmail posts its form
/// to.
/// </summary>
public class Settings_SendEmail
{
	public static class EMAIL
	{public static string TORBEDEXMARAT_GMAIL_COM = "user1@mail.example"; 
		public static string DDEVELOPMENTLETTER_GMAIL_COM = "user2@mail.example";}
	public static string www_php_file_url = "http://mail.example/Unity/send_email.php"; 

}
