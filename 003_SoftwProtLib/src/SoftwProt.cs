/*
 * Moves station license packages between a local install and a remote FTP folder tree of user
 * folders, each holding a PcCode subfolder. Compress zips a folder of station subfolders once each
 * holds a license file, and UploadSytems places a zip in the user folder and can mail the customer
 * through SendMail. On the client, UploadFileUserCode creates the user and PcCode folders and
 * uploads usercode.enc. CheckAvailableAuth_Download later finds the PcCode folder and Systems.zip,
 * downloads the zip, deletes the remote files and folders, and passes the zip to Decompress. Every
 * remote step first builds a Level object, stops when its SameLevel returns false, and passes Par1
 * and Par2 as the FTP user name and password. Each method opens its own FormWait window and hides
 * or closes it before returning.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Net.Mail;
using Level_BELLARIO;
using Security_BELLARIO;
using System.IO.Compression;

namespace SoftwProtLib
{
  using Level = Level_BELLARIO.Level;
  /// <summary>
  /// Holds only static methods and no shared state; each method reports problems in message boxes
  /// and returns false rather than letting exceptions escape.
  /// </summary>
  public class SoftwProt
  {
  // Estrae i file di Zip nelle rispettive cartelle del Systems
  // Il file config.bin viene copiato in ogni stazione di Systems

    public static bool Decompress(string FilePath, string PathApp)
    {

      // Result is cleared only by a caught exception, so a false return always follows a message
      // box naming the failure.
      bool Result = true;

      try
      {

        // The existing Systems folder under exe is deleted with all its contents before
        // extraction, so no station from an earlier package survives; extraction into a fresh
        // empty folder also avoids ExtractToDirectory failing on files that already exist.
        string Path_Systems_Unzip = PathApp + "\\exe\\Systems";

        if(Directory.Exists(Path_Systems_Unzip))
        {
          Directory.Delete(Path_Systems_Unzip, true);
        }
      
        Directory.CreateDirectory(Path_Systems_Unzip);
        ZipFile.ExtractToDirectory(FilePath, Path_Systems_Unzip);

        // Only the top-level folders of the extracted tree count as stations; a zip holding A\ and
        // B\ leads to exe\config.bin being copied to Systems\A\config.bin and
        // Systems\B\config.bin.
        string[] sundirectory = Directory.GetDirectories(Path_Systems_Unzip);
        string FileConfigPath = PathApp + "\\exe\\config.bin";

        foreach (string subdir in sundirectory)
        {
          // File.Copy is called without overwrite, so a station that already contains config.bin
          // raises an IOException and the method returns false after the earlier stations were
          // already filled.
          File.Copy(FileConfigPath, subdir + "\\config.bin");
        }

      }
      catch(IOException ex)
      {
        // IOException is caught before the general Exception so file-system errors get their own
        // message prefix; both branches set the result to false.
        MessageBox.Show("Decompress Error IO Exception " + ex.Message);
        Result = false;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Decompress Error " + ex.Message);
        Result = false;
      }

      return Result;
    }

  // Comprind la Cartella source Systems in un File ZIP
  // Verifica l'esistenza dei file di licenza, "license.bin", per essere sicuro di compattare solo le cartelle di systems
  // Compatta il File ZIP
  // Elimina la cartella di SYstems Source

    public static bool Compress(string SourcePath, string PathZip)
    {

      bool Result = true;

      // The wait form is shown before the try block and hidden only at the Uscita label, which
      // every path reaches, including the validation failures that jump there with goto.
      FormWait FormW = new FormWait(8);
      FormW.ResultMessage = "Wait, please...";
      FormW.Show();
      FormW.Refresh();

      try
      {

        // Each immediate subfolder of SourcePath is treated as one station, and only files
        // directly inside it are searched, not files in deeper folders.
        string[] sundirectory = Directory.GetDirectories(SourcePath);

        if (sundirectory.Length > 0)
        {

          int j = 0;

          foreach (string subdir in sundirectory)
          {
            
            string[] files = Directory.GetFiles(subdir);

            bool Esiste = false;

            foreach (string file in files)
            {
            
              // Contains is applied to the full path that GetFiles returns, so any path containing
              // "license", such as ...\Station1\license.bin, marks the station as licensed.
              if (file.Contains("license"))
              {
                Esiste = true;
                break;
              }
            
            }

            if(Esiste)
            {
              j++;
            }
          
          }

          // j counts licensed stations, and the zip is built only when every subfolder has a
          // license file; with three subfolders of which two are licensed, j is 2, 3 differs from
          // 2, "Dati Invalidi" is shown and nothing is zipped or deleted.
          if (sundirectory.Length != j)
          {
            MessageBox.Show("Dati Invalidi");
            Result = false;
            goto Uscita;
          }


          // Loose files at the root of SourcePath are deleted before zipping, so the archive
          // contains only the station folders.
          string[] files2 = Directory.GetFiles(SourcePath);

          if (files2.Length > 0)
          {
            foreach (string file in files2)
            {
              File.Delete(file);
            }
          }

          // CreateFromDirectory throws when PathZip already exists; the source tree is deleted
          // only after the zip was written, so a failed zip leaves the source in place.
          ZipFile.CreateFromDirectory(SourcePath, PathZip);
          Directory.Delete(SourcePath, true);
        }
        else
        {
          // An empty SourcePath is refused here, while a missing SourcePath makes GetDirectories
          // throw and is reported by the catch blocks.
          MessageBox.Show("Dati Inesistenti");
          Result = false;
          goto Uscita;
        }
      }
      catch (IOException ex)
      {
        MessageBox.Show("Compress Error IO Exception " + ex.Message);
        Result = false;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Compress Error " + ex.Message);
        Result = false;
      }

      Uscita:

      FormW.Hide();

      return Result;

    }

  // Funzione che consulta il server remoto per verificare la presenza di affitti per Systems
  // Se l'affitto viene trovato, lo stesso viene scaricato
  // Se l'affitto non viene trovato, viene inviata una email di richiesta al reparto software.
   
    public static bool CheckAvailableAuth_Download(string UserName, string PcCode, bool SendMail, ref bool FoundAuth, string PathApp, string Application)
    {

      // The return value says whether the check, the mail request and the download ran without
      // error, while FoundAuth separately says whether a package was waiting; FoundAuth is reset
      // first so early returns leave it false.
      bool Result = true;

      FoundAuth = false;
      string strMessageResult = "";

      string lang = "English";

      // GetValue returns the default only when the value is missing; if the key itself is missing
      // it returns null, no case matches, and the wait message stays empty.
      lang = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\BELLARIO_UD", "Language", "English");

      switch (lang)
      {
        case "English":
          strMessageResult = "Check existence of the License File...Wait, please";
          break;

        case "Italian":
          strMessageResult = "Verifica l'esistenza del File di Licenza...Attendere, prego";
          break;

        case "Portuguese":
          strMessageResult = "Verificar a existência do Arquivo de Licença...Espera por favor";
          break;

        case "Spanish":
          strMessageResult = "Comprobar la existencia del Archivo de Licencia...Espere por favor";
          break;
      }

      FormWait FormW = new FormWait(9);
      FormW.ResultMessage = strMessageResult;
      FormW.Show();
      FormW.Refresh();

      // Trailing spaces are trimmed because the name must equal a line of the FTP listing exactly.
      UserName = UserName.TrimEnd(' ');

      string URL = "ftp://ftpwin.vendor.example/vendor.example/usercodesend/" + UserName;

      Level L = new Level();

      string Message = string.Empty;
      bool UserNameFound = false;

      try
      {
        // Lists the shared usercodesend folder to learn whether a folder named after the user
        // exists; the match is exact and case-sensitive, and reading stops at the first empty line
        // or at end of stream.
        FtpWebRequest RequestFTP2 = (FtpWebRequest)WebRequest.Create("ftp://ftpwin.vendor.example/vendor.example/usercodesend");

        RequestFTP2.Method = WebRequestMethods.Ftp.ListDirectory;

        // When SameLevel returns false the form is closed and the method returns at once, before
        // any credentials are set or FTP data is read.
        if (!L.SameLevel())
        {
          Message = "[Error Service 3108]";
          MessageBox.Show(Message);
          Result = false;
          FormW.Close();
          return Result;
        }

        RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);

        FtpWebResponse ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();
        // The listing is read only when the server reports an open data connection.
        if (ResponseFTP2.StatusCode == FtpStatusCode.OpeningData || ResponseFTP2.StatusCode == FtpStatusCode.DataAlreadyOpen)
        {

          StreamReader sr = new StreamReader(ResponseFTP2.GetResponseStream());
          string Line = sr.ReadLine();

          while (!string.IsNullOrEmpty(Line))
          {
            if (Line == UserName)
            {
              UserNameFound = true;
              break;
            }
            else
            {
              Line = sr.ReadLine();
            }
          }

          sr.Close();

        }

        ResponseFTP2.Close();

      }
      catch (WebException)
      {
      }

      // Any WebException from the listing was swallowed above, so an unreachable server looks like
      // a missing user folder and leads to the mail request path with FoundAuth false.
      if (UserNameFound)
      {
        // The first call tells whether the PcCode folder exists in the user folder; the second
        // overwrites FoundAuth with whether SYSTEMS.ZIP also exists, so FoundAuth ends true only
        // when both are present. Result turns false only when ExistinRemote itself returns false.
        if (!Level.ExistinRemote(URL, PcCode, L.Par1, L.Par2, ref FoundAuth))
          Result = false;

        if (Result)
        {
          if (FoundAuth)
          {
            if (!Level.ExistinRemote(URL, "SYSTEMS.ZIP", L.Par1, L.Par2, ref FoundAuth))
              Result = false;
          }
        }
      }
      else
      {
        FoundAuth = false;
      }

      try
      {

        // A request mail is sent only when the checks ran without error, no package was found, and
        // SendMail is true; the subject is one of two fixed texts chosen by whether Application
        // contains "Focus", and the body notes when the user folder itself was missing.
        if ((Result) && (!FoundAuth))
        {
          if (SendMail)
          {
            SmtpClient SmtpServer2 = new SmtpClient();

            SmtpServer2.UseDefaultCredentials = false;
            // The SMTP login uses L.Par2 as its password, the same value passed for FTP.
            SmtpServer2.Credentials = new NetworkCredential("softwaredept@vendor.example", L.Par2);

            SmtpServer2.Port = 25;
            SmtpServer2.DeliveryMethod = SmtpDeliveryMethod.Network;
            SmtpServer2.Host = "smtp.vendor.example";
            MailMessage mail2 = new MailMessage("softwaredept@vendor.example", "licensing@vendor.example");

            if (Application.Contains("Focus"))
              mail2.Subject = "FOCUSCUTIII 9.4.1 Auth Request " + UserName;
            else
              mail2.Subject = "MILLENNIUMIII 9.4.1 Auth Request " + UserName;

            if (UserNameFound)
              mail2.Body = "Richiesta di File Autorizzazione. Username: " + UserName + " PcCode: " + PcCode;
            else
              mail2.Body = "Richiesta di File Autorizzazione (cartella username non esistente). Username: " + UserName + " PcCode: " + PcCode;

            SmtpServer2.Send(mail2);
          }
        }
      }
      catch (SmtpException ex)
      {
        // An SMTP failure makes the whole call return false, while a WebException raised during
        // the mail step is ignored.
        MessageBox.Show("Smtp Exception: " + ex.Message);
        Result = false;
      }
      catch (WebException)
      {
      }

      if (Result)
      {
        if (FoundAuth)
        {
          try
          {
            // The package is copied into Systems.zip in the temp folder, and the remote
            // Systems.zip is deleted right after the download, so it can be fetched only once.
            string uriString = URL + "/Systems.zip";
            FtpWebRequest RequestFTP2 = (FtpWebRequest)WebRequest.Create(uriString);
            RequestFTP2.Method = WebRequestMethods.Ftp.DownloadFile;
            RequestFTP2.Timeout = 60000;
            RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);
            FtpWebResponse ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();

            Stream responseStream = ResponseFTP2.GetResponseStream();

            string tempDir = Path.GetTempPath();

            FileStream fs = File.Create(tempDir + "\\Systems.zip");

            responseStream.CopyTo(fs);
            ResponseFTP2.Close();

            RequestFTP2 = (FtpWebRequest)WebRequest.Create(URL + "/Systems.zip");
            RequestFTP2.Method = WebRequestMethods.Ftp.DeleteFile;
            RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);
            FtpWebResponse ftpresponse = (FtpWebResponse)RequestFTP2.GetResponse();
            ftpresponse.Close();

            // Eliminazione directory IDPC e elemento IdPc
            string FileUserName = "usercode.enc";

            // After the download, usercode.enc is deleted if present, then the PcCode folder and
            // finally the user folder, so a later UploadFileUserCode for this user takes its
            // folder-creation path; the results of these calls are not checked.
            bool Esiste = false;
            Level.ExistinRemote(URL, FileUserName.ToUpper(), L.Par1, L.Par2, ref Esiste);
            if (Esiste)
              Level.DeleteFileinRemote(URL + "/" + FileUserName, L.Par1, L.Par2);


            Level.DeleteFolderinRemote(URL + "/" + PcCode, L.Par1, L.Par2);
            Level.DeleteFolderinRemote(URL, L.Par1, L.Par2);

            // The temp file is closed only after the remote cleanup, and it must be closed before
            // Decompress opens it and File.Delete removes it.
            fs.Close();

            // Decompress rebuilds exe\Systems from the downloaded zip, and its result becomes the
            // return value; the temp zip is deleted whatever that result is.
            Result = Decompress(tempDir + "\\Systems.zip", PathApp);

            if (!Result)
            {
              Result = false;
            }

            File.Delete(tempDir + "\\Systems.zip");

          }
          catch (WebException ex)
          {
            // A download, delete or file error skips the rest and jumps to closing the form, with
            // false returned.
            MessageBox.Show("Download Exception: " + ex.Message);
            Result = false;
            goto Uscita;
          }
          catch (IOException ex)
          {
            MessageBox.Show("IO Exception: " + ex.Message);
            Result = false;
            goto Uscita;
          }

        }
      }

      Uscita:

      FormW.Close();

      return Result;
    }

    // Funzione che carica il file Systems.zip dalla stazione client, verso il server remoto
    // Crea le configurazioni necessarie

    public static bool UploadSytems(string Url, string UserName, string PcCode, string ZipPath, bool SendMailCustomer, string CustomerAddress, string SaleCode, string Language)
    {

      bool Result = true;

      UserName = UserName.TrimEnd(' ');

      FormWait FormW = new FormWait(8);

      FormW.ResultMessage = "Wait, please...Upload Systems << " + UserName + " >>";
      FormW.Show();
      FormW.Refresh();

      bool ExistUsername = false;
      bool ExistPcCode = false;

      // When SameLevel returns false an error is shown and no remote call is made.
      Level L = new Level();

      if (!L.SameLevel())
      {
        MessageBox.Show("[Error Service 3108]");
        Result = false;
      }
      else
      {
        // The user folder is looked up by the upper-cased name, while the paths built afterwards
        // use UserName as given.
        Result = Level.ExistinRemote(Url, UserName.ToUpper(), L.Par1, L.Par2, ref ExistUsername);
        if (Result)
        {
          // For an existing user the PcCode folder must already exist; when it does, an old
          // Systems.zip in the user folder is deleted so the new upload takes its place.
          if (ExistUsername)
          {
            // Esimente Username. Verifico se esiste anche PCCODE
            Result = Level.ExistinRemote(Url + "/" + UserName, PcCode, L.Par1, L.Par2, ref ExistPcCode);

            if (Result)
            {
              if (ExistPcCode)
              {
                // PcCode Esiste, verifico l'esistenza di systems.zip e lo elimino

                bool Esiste = false;
                Result = Level.ExistinRemote(Url + "/" + UserName, "SYSTEMS.ZIP", L.Par1, L.Par2, ref Esiste);
                if (Result)
                {
                  if (Esiste)
                  {
                    Result = Level.DeleteFileinRemote(Url + "/" + UserName + "/Systems.zip", L.Par1, L.Par2);
                  }
                }

              }
            }
          }
          else
          {
            // Username non esiste: Creo una cartella con Username
            Result = Level.CreateDirinRemote(Url + "/" + UserName, L.Par1, L.Par2);

            // For a new user the user folder and then its PcCode folder are created, and
            // ExistPcCode is set true only when both creations succeed, which lets the upload
            // below run.
            if (Result)
            {
              // Se creta Username, Creo la cartella con Pccode
              Result = Level.CreateDirinRemote(Url + "/" + UserName + "/" + PcCode, L.Par1, L.Par2);

              if (Result)
              {
                ExistPcCode = true;
              }
            }
          }
        }

        // The zip is uploaded to the user folder, beside the PcCode folder rather than inside it,
        // where CheckAvailableAuth_Download looks for it; the target URL is fixed and is not built
        // from Url.
        if (Result && ExistPcCode)
        {
          Result = Level.UploadFile(ZipPath, "ftp://ftpwin.vendor.example/vendor.example/usercodesend/"
                                           + UserName + "/Systems.zip", L.Par1, L.Par2);

          // Se Ok Invio Email a cliente con Licenza di Prova
          if (Result)
          {
            // The customer mail is sent only after a successful upload, and its result replaces
            // the upload result.
            if (SendMailCustomer)
              Result = SendMail(CustomerAddress, SaleCode, Language);
          }
        }
        else if (!ExistPcCode)
        {
          // This message appears when the user folder existed without a PcCode folder, and also
          // whenever an earlier ExistinRemote or CreateDirinRemote call failed, because
          // ExistPcCode is still false then.
          MessageBox.Show("PcCode Folder doesn't exist!");
          Result = false;

        }
      }
      FormW.Hide();

      return Result;
    }

    // Funzione che invia email di notifica al cliente e in copia nascosta all'archivio

    public static bool SendMail(string Address, string SaleCode, string Language)
    {

      bool Result = true;

      Level L = new Level();

      if (!L.SameLevel())
      {
        MessageBox.Show("[Error Service 3108]");
        Result = false;
      }
      else
      {
        try
        {
          SmtpClient SmtpServer = new SmtpClient();

          SmtpServer.UseDefaultCredentials = false;

          SmtpServer.Credentials = new NetworkCredential("softwaredept@vendor.example", L.Par2);

          SmtpServer.Port = 25;
          SmtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
          SmtpServer.Host = "smtp.vendor.example";
          // The customer address is the recipient, and an archive address is added as a blind copy
          // so customers do not see it.
          MailMessage mail = new MailMessage("softwaredept@vendor.example", Address);
          mail.Bcc.Add("software@vendor.example");

          mail.IsBodyHtml = true;

          // Only the exact value "it" picks the Italian subject; any other Language value,
          // including "IT", gets the English one.
          if (Language == "it")
            mail.Subject = "Attivazione di Millennium III - Codice di Vendita " + SaleCode + " - Versione di prova";
          else
            mail.Subject = "Millennium III Activation - Sale Code " + SaleCode + " - Trial Version";

          // The Italian HTML file is used only when Language is "it" and the file exists,
          // otherwise the English file, otherwise the built-in bilingual body; both file names are
          // relative, so they are looked up in the current working directory.
          if (Language == "it" && File.Exists("LicenseMailit.html"))
          {
            mail.Body = File.ReadAllText("LicenseMailit.html", System.Text.Encoding.Default);
          }
          else if (File.Exists("LicenseMailen.html"))
          {
            mail.Body = File.ReadAllText("LicenseMailen.html", System.Text.Encoding.Default);
          }
          else
          {
            string BodyEmail = "Dear Customer,<br/>";
            BodyEmail += "the license file is available. Your Sale Code is #salescode#.<br/>You can begin testing the Millennium<br>Best Regards<br/><br/><hr>";
            BodyEmail += "Gentile Cliente,<br/>";
            BodyEmail += "il file di licenza è disponibile. Il Suo Codice Vendita (Sale Code) è #salescode#.<br/>Può iniziare la sua prova di Millennium<br>Cordiali saluti<br/><br/>";
            BodyEmail += "Vendor S.r.l.<br/>Via Esempio, 1<br/>00000 Città (XX)<br/>Italy<br/>Tel.(+39) 000.0000000 - Fax (+39) 000.0000001<br/>E-mail: <a href=\"mailto:info@vendor.example\">info@vendor.example</a> - Web: <a href=\"http://www.vendor.example/\">www.vendor.example</a><br/>";
            mail.Body = BodyEmail;
          }

          // The #salescode# placeholder is replaced in whichever body was chosen; with SaleCode
          // "A123", "Your Sale Code is #salescode#." becomes "Your Sale Code is A123.".
          mail.Body = mail.Body.Replace("#salescode#", SaleCode);

          SmtpServer.Send(mail);

        }
        catch (SmtpException ex)
        {
          MessageBox.Show("Send Mail SmtpException " + ex.Message);
          Result = false;
        }
        catch (Exception ex)
        {
          MessageBox.Show("Send Mail Exception " + ex.Message);
          Result = false;
        }
      }

      return Result;
    }


    // Funzione che consulta il server remoto per verificare se è già presente un file Systems.zip

    public static bool ExistSytems(string Url, string UserName, string PcCode, ref bool SystemsExist)
    {

      // Result starts false but is overwritten by the first ExistinRemote call, so it stays false
      // without a remote call only when SameLevel fails.
      bool Result = false;

      UserName = UserName.TrimEnd(' ');

      FormWait FormW = new FormWait(8);

      FormW.ResultMessage = "Wait, please...Verify Systems << " + UserName + " >>";
      FormW.Show();
      FormW.Refresh();

      bool ExistUsername = false;

      Level L = new Level();

      if (!L.SameLevel())
      {
        MessageBox.Show("[Error Service 3108]");
        Result = false;
      }
      else
      {
        Result = Level.ExistinRemote(Url, UserName.ToUpper(), L.Par1, L.Par2, ref ExistUsername);
        if (Result)
        {
          // SystemsExist first receives whether the PcCode folder exists and is then overwritten
          // with whether SYSTEMS.ZIP exists, so it ends true only when both are present; when the
          // user folder is missing it is not assigned here and keeps the value the caller passed.
          if (ExistUsername)
          {
            // Esistenza Username. Verifico se esiste anche PCCODE
            Result = Level.ExistinRemote(Url + "/" + UserName, PcCode, L.Par1, L.Par2, ref SystemsExist);

            if (Result)
            {
              if (SystemsExist)
              {
                Result = Level.ExistinRemote(Url + "/" + UserName, "SYSTEMS.ZIP", L.Par1, L.Par2, ref SystemsExist);
              }
            }

          }

        }
      }

      FormW.Hide();

      return Result;
    }
    
    // Funzione che carica le informazioni dell'utente (usercode) verso il server remoto

    public static bool UploadFileUserCode(string UserName, string PcCode, string FileName)
    {

      bool Result = true;
      UserName = UserName.TrimEnd(' ');
      string strMessageResult = "";

      string lang = "English";
      lang = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\BELLARIO_UD", "Language", "English");

      switch (lang)
      {
        case "English":
          strMessageResult = "Wait, please";
          break;

        case "Italian":
          strMessageResult = "Attendere, prego...";
          break;

        case "Portuguese":
          strMessageResult = "Espera por favor";
          break;

        case "Spanish":
          strMessageResult = "Espere por favor";
          break;
      }

      FormWait FormW = new FormWait(8);
      FormW.ResultMessage = strMessageResult;
      FormW.Show();
      FormW.Refresh();

      // ErrorRetry drives both retry loops below: the first failure asks the user whether to
      // retry, and a second failure in a row is only reported, after which the loop ends with
      // false.
      bool ErrorRetry = false;
      string URL = "ftp://ftpwin.vendor.example/vendor.example/usercodesend/" + UserName;

      Level L = new Level();

      bool UserNameFound = false;
      bool PcCodeFound = false;

      try
      {
        FtpWebRequest RequestFTP2 = (FtpWebRequest)WebRequest.Create("ftp://ftpwin.vendor.example/vendor.example/usercodesend");

        RequestFTP2.Method = WebRequestMethods.Ftp.ListDirectory;

        // When SameLevel returns false the form is hidden and the method returns before any
        // credentials are attached.
        if (!L.SameLevel())
        {
          FormW.Hide();
          MessageBox.Show("[Error Service 3108]");
          Result = false;
          return Result;
        }

        RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);

        FtpWebResponse ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();
        if (ResponseFTP2.StatusCode == FtpStatusCode.OpeningData || ResponseFTP2.StatusCode == FtpStatusCode.DataAlreadyOpen)
        {

          StreamReader sr = new StreamReader(ResponseFTP2.GetResponseStream());
          string Line = sr.ReadLine();

          while (!string.IsNullOrEmpty(Line))
          {
            if (Line == UserName)
            {
              UserNameFound = true;
              break;
            }
            else
            {
              Line = sr.ReadLine();
            }
          }

          sr.Close();

        }

        ResponseFTP2.Close();

      }
      catch (WebException)
      {
      }

      if (UserNameFound)
      {
        try
        {
          // For an existing user folder the folder is listed for usercode.enc, and an old copy is
          // deleted so the upload below can write a new one.
          FtpWebRequest RequestFTP2 = (FtpWebRequest)WebRequest.Create(URL);

          RequestFTP2.Method = WebRequestMethods.Ftp.ListDirectory;

          RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);

          FtpWebResponse ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();
          if (ResponseFTP2.StatusCode == FtpStatusCode.OpeningData || ResponseFTP2.StatusCode == FtpStatusCode.DataAlreadyOpen)
          {

            StreamReader sr = new StreamReader(ResponseFTP2.GetResponseStream());
            string Line = sr.ReadLine();

            while (!string.IsNullOrEmpty(Line))
            {
              if (Line == "usercode.enc")
              {
                PcCodeFound = true;
                break;
              }
              else
              {
                Line = sr.ReadLine();
              }
            }

            sr.Close();

          }

          ResponseFTP2.Close();

          if (PcCodeFound)
          {
            // Cancella il vecchio file usercode

            RequestFTP2 = (FtpWebRequest)WebRequest.Create(URL + "/usercode.enc");
            RequestFTP2.Method = WebRequestMethods.Ftp.DeleteFile;
            RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);
            FtpWebResponse ftpresponse = (FtpWebResponse)RequestFTP2.GetResponse();
            ftpresponse.Close();


          }

          // Create Nuova directory IDPC
          string uriString = URL + "/" + PcCode;
          // The PcCode folder is created next; any WebException here, such as one raised because
          // the folder already exists, is swallowed, and Result stays true so the upload still
          // runs.
          RequestFTP2 = (FtpWebRequest)WebRequest.Create(uriString);
          RequestFTP2.Method = WebRequestMethods.Ftp.MakeDirectory;
          RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);
          ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();
          // Only a PathnameCreated reply counts as success; any other status shows the server's
          // description and blocks the upload.
          if (ResponseFTP2.StatusCode != FtpStatusCode.PathnameCreated)
          {
            string tmp = "CreateDir PcCode Failed: " + ResponseFTP2.StatusDescription;
            FormW.Hide();
            MessageBox.Show(tmp);
            Result = false;
          }
          ResponseFTP2.Close();

        }
        catch (WebException)
        {
        }

      }
      else
      {

        // For a new user the user folder and then the PcCode folder are created inside a loop; if
        // the first MakeDirectory throws and the user answers Yes, ErrorRetry becomes true, the
        // form reappears and both creations run again, and a second throw is only reported and
        // ends the loop with false.
        do
        {
          //Create username  directory
          try
          {
            FtpWebRequest RequestFTP2 = (FtpWebRequest)WebRequest.Create(URL);
            RequestFTP2.Method = WebRequestMethods.Ftp.MakeDirectory;
            RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);
            FtpWebResponse ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();
            if (ResponseFTP2.StatusCode != FtpStatusCode.PathnameCreated)
            {
              string tmp = "CreateDir Failed: " + ResponseFTP2.StatusDescription;
              FormW.Hide();

              if (!ErrorRetry)
              {
                tmp += "\nRetry?";
                DialogResult dialogResult = MessageBox.Show(tmp, "", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                  ErrorRetry = true;
                }
                else
                {
                  Result = false;
                }

              }
              else
              {
                MessageBox.Show(tmp);
                ErrorRetry = false;
                Result = false;
              }

            }
            else
            {
              ErrorRetry = false;
            }

            // The PcCode folder is created on every pass, and it has no retry prompt of its own; a
            // bad status just sets the result to false.
            ResponseFTP2.Close();

            // Create Nuova directory IDPC
            string uriString = URL + "/" + PcCode;
            RequestFTP2 = (FtpWebRequest)WebRequest.Create(uriString);
            RequestFTP2.Method = WebRequestMethods.Ftp.MakeDirectory;
            RequestFTP2.Credentials = new NetworkCredential(L.Par1, L.Par2);
            ResponseFTP2 = (FtpWebResponse)RequestFTP2.GetResponse();
            if (ResponseFTP2.StatusCode != FtpStatusCode.PathnameCreated)
            {
              string tmp = "CreateDir PcCode Failed: " + ResponseFTP2.StatusDescription;
              FormW.Hide();
              MessageBox.Show(tmp);
              Result = false;
            }
            ResponseFTP2.Close();

          }
          catch (WebException ex)
          {
            string Description = "CreateDir Exception: " + ex.Message;
            FormW.Hide();


            if (!ErrorRetry)
            {
              Description += "\nRetry?";
              DialogResult dialogResult = MessageBox.Show(Description, "", MessageBoxButtons.YesNo);
              if (dialogResult == DialogResult.Yes)
              {
                ErrorRetry = true;
              }
              else
              {
                Result = false;
              }

            }
            else
            {
              MessageBox.Show(Description);
              ErrorRetry = false;
              Result = false;
            }

          }

          if (ErrorRetry)
          {
            FormW.Show();
          }

        } while (ErrorRetry);

      }


      // The upload runs only when all folder steps left Result true, and ErrorRetry is reset so
      // this loop starts with a fresh retry allowance.
      if (Result)
      {

        FormW.Show();
        ErrorRetry = false;
        string FtpPath = URL + "/usercode.enc";

        do
        {
          try
          {
            FtpWebRequest RequestFTP1 = (FtpWebRequest)WebRequest.Create(FtpPath);
            RequestFTP1.Method = WebRequestMethods.Ftp.UploadFile;
            RequestFTP1.Timeout = 60000;
            RequestFTP1.Credentials = new NetworkCredential(L.Par1, L.Par2);

            // The whole file is read into a buffer sized to its length and sent in one write to
            // the request stream, written to usercode.enc in the user folder.
            FileStream FileStream = File.OpenRead(FileName);
            byte[] XmlByte = new byte[FileStream.Length];
            FileStream.Read(XmlByte, 0, XmlByte.Length);
            FileStream.Close();

            Stream RequestStream = RequestFTP1.GetRequestStream();
            RequestStream.Write(XmlByte, 0, XmlByte.Length);
            RequestStream.Close();

            FtpWebResponse ResponseFTP1 = (FtpWebResponse)RequestFTP1.GetResponse();
            // Only a ClosingData reply counts as a completed transfer; any other status goes
            // through the same ask-once-then-fail retry logic as the exception branch.
            if (ResponseFTP1.StatusCode != FtpStatusCode.ClosingData)
            {
              string Description = "Upload Failed: " + ResponseFTP1.StatusDescription;
              FormW.Hide();

              if (!ErrorRetry)
              {
                Description += "\nRetry?";
                DialogResult dialogResult = MessageBox.Show(Description, "", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                  ErrorRetry = true;
                }
                else
                {
                  Result = false;
                }

              }
              else
              {
                MessageBox.Show(Description);
                ErrorRetry = false;
                Result = false;
              }

            }
            else
            {
              ErrorRetry = false;
            }

            ResponseFTP1.Close();

          }
          catch (WebException ex)
          {
            string Description = "Upload Exception: " + ex.Message;
            FormW.Hide();

            if (!ErrorRetry)
            {
              Description += "\nRetry?";
              DialogResult dialogResult = MessageBox.Show(Description, "", MessageBoxButtons.YesNo);
              if (dialogResult == DialogResult.Yes)
              {
                ErrorRetry = true;
              }
              else
              {
                Result = false;
              }

            }
            else
            {
              MessageBox.Show(Description);
              ErrorRetry = false;
              Result = false;
            }


          }
          catch (IOException ex)
          {
            // A local file error, such as a missing FileName, is reported without offering a
            // retry.
            MessageBox.Show("IO Exception: " + ex.Message);
            Result = false;
          }

          if (ErrorRetry)
          {
            FormW.Show();
          }

        } while (ErrorRetry);

      }

      // The form is closed on every path that reaches the end; only the early SameLevel return
      // above hides it instead.
      FormW.Close();

      return Result;
    }
  }
}
