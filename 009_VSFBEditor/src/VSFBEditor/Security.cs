using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using VSFBEditor;

namespace pbsSecurityEditor
{
    /// <summary>
    /// Protection of the user's project files. It is off unless the editor's options.xml holds a
    /// SecurityKey option; that key then encrypts the files the editor writes and decrypts them
    /// when it reads them.
    /// </summary>
    public static class SecurityAPI
    {
        public static bool IsSecurityEnable()
        {
            return pbsGetKey() != "";
        }

        public static string pbsGetKey()
        {
            string path = Application.StartupPath + "\\options.xml";
            if (!File.Exists(path))
                return "";
            ReadOptions mOption = new ReadOptions();
            mOption.ReadXml(path);
            return mOption.GetOption("SecurityKey");
        }
    }

    /// <summary>
    /// Asks for the password of an encrypted project.
    /// </summary>
    public class AskPass : Form
    {
        private TextBox txtPassword = new TextBox();

        public AskPass()
        {
            Text = "Project Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(260, 70);
            txtPassword.PasswordChar = '*';
            txtPassword.SetBounds(10, 10, 240, 20);
            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            btnOK.SetBounds(94, 38, 75, 23);
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(175, 38, 75, 23);
            Controls.AddRange(new Control[] { txtPassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The password typed, or "" when the dialog was cancelled.
        /// </summary>
        public string NewPassword
        {
            get { return DialogResult == DialogResult.OK ? txtPassword.Text : ""; }
        }
    }
}

namespace softLogic_Security_Function
{
    /// <summary>
    /// Encrypts and decrypts a file in place with a key (AES, key derived from the text key).
    /// An encrypted file starts with a marker, so a plain file is left alone by decrypt_File and
    /// an encrypted one by encrypt_File; a missing file is left alone by both.
    /// </summary>
    public class Security_Class
    {
        private static readonly byte[] Marker = Encoding.ASCII.GetBytes("VSLEENC1");

        private static bool IsEncrypted(byte[] data)
        {
            if (data.Length < Marker.Length + 32)
                return false;
            for (int i = 0; i < Marker.Length; i++)
                if (data[i] != Marker[i])
                    return false;
            return true;
        }

        private static Aes MakeAes(string key, byte[] salt, byte[] iv)
        {
            Aes aes = Aes.Create();
            aes.Key = new Rfc2898DeriveBytes(key, salt, 10000).GetBytes(32);
            aes.IV = iv;
            return aes;
        }

        public void encrypt_File(string path, string key)
        {
            if (!File.Exists(path))
                return;
            byte[] data = File.ReadAllBytes(path);
            if (IsEncrypted(data))
                return;
            byte[] salt = new byte[16];
            byte[] iv = new byte[16];
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            rng.GetBytes(salt);
            rng.GetBytes(iv);
            using (Aes aes = MakeAes(key, salt, iv))
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(Marker, 0, Marker.Length);
                ms.Write(salt, 0, 16);
                ms.Write(iv, 0, 16);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    cs.Write(data, 0, data.Length);
                File.WriteAllBytes(path, ms.ToArray());
            }
        }

        /// <summary>
        /// A wrong key throws CryptographicException and leaves the file as it was.
        /// </summary>
        public void decrypt_File(string path, string key)
        {
            if (!File.Exists(path))
                return;
            byte[] data = File.ReadAllBytes(path);
            if (!IsEncrypted(data))
                return;
            byte[] salt = new byte[16];
            byte[] iv = new byte[16];
            Array.Copy(data, Marker.Length, salt, 0, 16);
            Array.Copy(data, Marker.Length + 16, iv, 0, 16);
            int start = Marker.Length + 32;
            using (Aes aes = MakeAes(key, salt, iv))
            using (ICryptoTransform dec = aes.CreateDecryptor())
                File.WriteAllBytes(path, dec.TransformFinalBlock(data, start, data.Length - start));
        }
    }
}
