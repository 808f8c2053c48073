/*
 * Collects a login and password for one server in a small fixed dialog and checks them before
 * closing. OK is wired to a handler rather than a DialogResult, so the dialog stays open until the
 * server answers with the typed credentials and its database list loads. Only then is
 * SvrCredentials set and the result OK. Cancel closes with SvrCredentials left null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using M3XmlDataManager;

namespace SaveAs
{
	/// <summary>
	/// Asks the login and password of a database server that could not be reached with the stored ones
	/// (SaveDialog: server combo and database refresh). OK is accepted only when the server answers with
	/// them; SvrCredentials then holds the credentials and the server's archive databases.
	/// </summary>
	public class ServerCredentialsDialog : Form
	{
		private const int SVRCREDDLG_CLASS_BASE_RESOURCE = 200;

		private readonly LanguageManager m_LanguageManager;
		private readonly Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE _ServerType;
		private readonly string _ServerName;
		private readonly TextBox txtLoginId = new TextBox();
		private readonly TextBox txtPassword = new TextBox();

		public Archive_SelriRa.ServerCredentials SvrCredentials { get; private set; }

		public ServerCredentialsDialog(Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE serverType, string serverName)
		{
			m_LanguageManager = new LanguageManager(Properties.Resources.ResourceManager, SVRCREDDLG_CLASS_BASE_RESOURCE);
			_ServerType = serverType;
			_ServerName = serverName;

			Text = m_LanguageManager.GetResourceString(0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 130);

			Label lblServer = new Label { Text = "Server: " + serverName, Location = new Point(12, 12), Size = new Size(296, 20) };
			Label lblLoginId = new Label { Text = "Login", Location = new Point(12, 41), Size = new Size(80, 20) };
			Label lblPassword = new Label { Text = "Password", Location = new Point(12, 69), Size = new Size(80, 20) };
			txtLoginId.Location = new Point(96, 38);
			txtLoginId.Size = new Size(212, 20);
			txtPassword.Location = new Point(96, 66);
			txtPassword.Size = new Size(212, 20);
			txtPassword.UseSystemPasswordChar = true;
			Button btnOk = new Button { Text = "OK", Location = new Point(152, 98), Size = new Size(75, 24) };
			// Only Cancel carries a DialogResult. OK closes solely through btnOk_Click.
			Button btnCancel = new Button { Text = "Cancel", Location = new Point(233, 98), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
			btnOk.Click += btnOk_Click;
			Controls.AddRange(new Control[] { lblServer, lblLoginId, txtLoginId, lblPassword, txtPassword, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Archive_SelriRa.ServerCredentials svrCredentials =
				new Archive_SelriRa.ServerCredentials(_ServerType, _ServerName, txtLoginId.Text, txtPassword.Text);
			Cursor = Cursors.WaitCursor;
			// The && stops at an unreachable server, so the database list is loaded only after the
			// server answers.
			bool bContinue = svrCredentials.IsAvailableServer() && svrCredentials.LoadDatabaseList();
			Cursor = null;
			if (!bContinue)
			{
				// On failure the dialog stays open with the entries kept, so the user can correct
				// them and press OK again.
				MessageBox.Show(m_LanguageManager.GetResourceString(2), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// SvrCredentials is set only after both checks pass, so a caller that sees OK always
			// gets credentials that reached the server.
			SvrCredentials = svrCredentials;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
