/*
 * Checks that choosing the ice-mountain picture shows it, stores its path on the employee row and
 * shows it again after a fresh login. Each check compares the top-left pixel of the window
 * background with that of the image file.
 */
using System;
using System.Drawing;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void ChosenPictureIsShownStoredAndShownAtNextLogin()
		{
			TestFolder.Reset();
			Color iceMountain = new Bitmap("Images/冰山.jpg").GetPixel(0, 0);
			frmLogin login = new frmLogin();
			Assert.Equal("", TestFolder.Call(login, "Login", "888888", "888888"));
			frmMain main = new frmMain(login.Assist);
			main.Show();
			// Before the choice the background differs at that pixel, so the later match cannot be
			// by chance.
			Assert.NotEqual(iceMountain, ((Bitmap)main.BackgroundImage).GetPixel(0, 0));
			TestFolder.Call(main, "menuItemIceMountain_Click", null, EventArgs.Empty);
			Assert.Equal(iceMountain, ((Bitmap)main.BackgroundImage).GetPixel(0, 0));
			Assert.Equal("Images/冰山.jpg", TestFolder.Scalar("SELECT EmployeeBackground FROM Elririo_Employees WHERE EmployeeId='888888'"));
			// Dispose不经过frmMain_Closing的退出提示
			main.Dispose();

			login = new frmLogin();
			Assert.Equal("", TestFolder.Call(login, "Login", "888888", "888888"));
			main = new frmMain(login.Assist);
			main.Show();
			Assert.Equal(iceMountain, ((Bitmap)main.BackgroundImage).GetPixel(0, 0));
			main.Dispose();
		}
	}
}
