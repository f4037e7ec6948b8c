/*
 * Drives three dialogs and checks how the admin password is stored. The camera test plays the user
 * through Modal.Answer and expects OK to pick the last-used camera if the controller lists it, and
 * otherwise the first listed camera. The input box test expects OK to hand back the typed text.
 * The password test calls CheckInput without showing the form and compares its refusal with a
 * resource string or null. The last test writes an encrypted password through LockData, then reads
 * it back both through LockData and from the key AppInfo.OpenAppRootKey opens.
 */
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.Common.Tools;
using Mars.quariVia.Core;
using Mars.quariVia.SLR;
using Mars.quariVia.SLR.Gui.Controls;
using Xunit;
using static Mars.Tests.Dialogs.Modal;
using Resources = Mars.quariVia.Core.Properties.Resources;

namespace Mars.Tests.Dialogs
{
	public class DialogTests
	{
		[Theory]
		[InlineData("Stand-in SLR 2", "Stand-in SLR 2")]
		[InlineData("A camera unplugged", null)]
		public void TheCameraChosenAfterOkIsTheLastOneOrElseTheFirst(string lastCamera, string chosen)
		{
			var controller = new CameraController();
			using(var form = new CameraSelectForm())
			{
				form.SetController(controller, lastCamera);
				var result = DialogResult.None;
				Answer(() => result = form.ShowDialog(), f => Click(f, "btnOk"));
				Assert.Equal(DialogResult.OK, result);
				var camera = form.SelectedCameraInfo as CameraInfo;
				// A null chosen value means the first entry of CameraList is expected, which is
				// the case when lastCamera is not in the list.
				Assert.Equal(chosen ?? controller.CameraList[0].DisplayName, camera.DisplayName);
			}
		}

		[Fact]
		public void TheInputBoxClosesWithOkAndTheTypedValue()
		{
			using(var form = new InputBoxForm())
			{
				form.Value = "PC1";
				var result = DialogResult.None;
				Answer(() => result = form.ShowDialog(), f =>
				{
					Find<TextBox>(f, "textBox").Text = "Studio";
					Click(f, "btnOk");
				});
				Assert.Equal(DialogResult.OK, result);
				Assert.Equal("Studio", form.Value);
			}
		}

		/// <summary>
		/// Rows: a wrong current password is refused, and the right one passes even with an empty
		/// new password when empty is allowed. An empty password is refused when empty is not
		/// allowed. With newPassword false, an empty current-password box does not block the typed
		/// value.
		/// </summary>
		[Theory]
		[InlineData(true, "secret", true, "wrong", "new", "Password_WrongPassword")]
		[InlineData(true, "secret", true, "secret", "", null)]
		[InlineData(true, "", false, "", "", "Password_IsEmpty")]
		[InlineData(false, "[marker]secret", true, "", "typed", null)]
		public void ANewPasswordNeedsTheCurrentOneAndAnEmptyOneIsRefusedWhenNotAllowed(bool newPassword, string current, bool allowEmpty, string typedCurrent, string typed, string refusal)
		{
			using(var form = new FormPassword())
			{
				form.SetPasswordMode(newPassword, current);
				form.AllowEmptyPassword = allowEmpty;
				Find<TextBox>(form, "txtCurrent").Text = typedCurrent;
				Find<TextBox>(form, "txtPassword").Text = typed;
				Assert.Equal(refusal == null ? null : Resources.ResourceManager.GetString(refusal), form.CheckInput());
				Assert.Equal(typed, form.Password);
			}
		}

		[Fact]
		public void TheAdminPasswordIsKeptEncryptedAcrossRuns()
		{
			var stored = LockData.Password;
			try
			{
				LockData.Password = CryptServices.Encrypt("[quariVia_LOCKED_MODE]abc");
				var kept = LockData.Password;
				// The plain text must not appear in the stored value, and the same stored value
				// must sit under Password in the application key.
				Assert.DoesNotContain("abc", kept);
				using(var key = AppInfo.OpenAppRootKey())
					Assert.Equal(kept, key.GetValue("Password"));
				Assert.Equal("[quariVia_LOCKED_MODE]abc", CryptServices.Decrypt(LockData.Password));
				Assert.Equal(string.Empty, CryptServices.Decrypt(string.Empty));
			}
			finally
			{
				// Puts the earlier value back, so the machine's stored password is left as it was.
				LockData.Password = stored;
			}
		}
	}
}
