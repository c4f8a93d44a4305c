/*
 * Shows and edits the user settings in a dialog and also handles upgrade checks, hotel LED resets
 * and settings import/export. OnLoad fills the controls from UserSettings, hooks every control
 * change to enable Apply, then asks the web service whether a newer version exists. Apply writes
 * the control values back and saves them, and OK runs Apply first. Export writes a password-locked
 * JSON file whose hotel passwords are moved from DPAPI to a portable cipher. Import checks that
 * file, moves the passwords back under the current user's DPAPI and stages the result in a temp
 * file, which the next Apply copies over the live config.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObveRix.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web.Helpers;
using System.Windows.Forms;
using Tachosys.System;

namespace digiCardResort
{
public partial class Settings : Form
{
/// <summary>
/// Extra entropy for ProtectedData; Protect on import and Unprotect on export must use the same
/// bytes, or stored hotel passwords cannot be read back.
/// </summary>
private static readonly byte[] entropy = Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");

/// <summary>
/// Set while a reset runs, so further clicks return at once instead of starting a second set of
/// hotel connections.
/// </summary>
private bool inResetLEDs;
/// <summary>
/// Path of the temp file staged by a successful import; null or empty means Apply saves only the
/// control values.
/// </summary>
private string newUserSettings;

public Settings()
{
    InitializeComponent();
    Icon = Properties.Resources.App;
    // The window title from resources holds a format placeholder, which is filled with the
    // application title.
    Text = string.Format(Text, ApplicationInfo.Title);
    FontHelper.UseStandardFont(Controls);
}

public bool IsRestartRequired { get; set; }

protected override async void OnLoad(EventArgs e)
{
    base.OnLoad(e);
    checkBoxSnapToGrid.Checked = Properties.UserSettings.Default.SnapToGrid;
    numericUpDownGridSize.Value = Properties.UserSettings.Default.GridSize;
    numericUpDownInterval.Value = Properties.UserSettings.Default.HotelRefreshInterval;
    // Hooked only after the controls are filled, so loading the stored values does not count as a
    // user change.
    SettingsDialogHelper.HandleControlChanged(Controls, (o,ee) => buttonApply.Enabled = true);
    try
    {
        var svc = new digiCentral.Website.ServiceSoapClient();
        if ((await svc.IsApplicationUpgradeAvailableAsync(ApplicationInfo.Title, (byte)ApplicationInfo.Version.Major, (byte)ApplicationInfo.Version.Minor)).Body.IsApplicationUpgradeAvailableResult)
        {
            var result = await svc.GetApplicationUpgradeAsync(ApplicationInfo.Title, (byte)ApplicationInfo.Version.Major, (byte)ApplicationInfo.Version.Minor);
            var url = result.Body.GetApplicationUpgradeResult;
            // The version is shown as major.minor with a two-digit minor, e.g. newMajor 2 and
            // newMinor 5 give "Title 2.05".
            var availableUpgrade = string.Format(Properties.Resources.SoftwareUpgradeAvailable, string.Format("{0} {1}.{2:00}", ApplicationInfo.Title, result.Body.newMajor, result.Body.newMinor));
            labelApplicationUpgrade.Text = availableUpgrade;
            labelApplicationUpgrade.Visible = true;
            // The download URL is kept in Tag and opened when the link is clicked.
            linkApplication.Tag = url;
            linkApplication.Visible = true;
        }
        else
        {
            labelApplicationUpgrade.Text = Properties.Resources.SoftwareUpgradeCurrentVersion;
            labelApplicationUpgrade.Visible = true;
        }
    }
    catch (Exception ex)
    {
        labelUpgradeServiceFailure.Visible = true;
        // The exception is kept in Tag so the link can show its details later; any failure in
        // either service call ends up here.
        linkWebServiceError.Tag = ex;
        linkWebServiceError.Visible = true;
    }
}
private void buttonApply_Click(object sender, EventArgs e)
{
    // OK calls this handler too, so it does nothing when there is nothing to apply.
    if (!buttonApply.Enabled)
    {
        return;
    }
    if (!string.IsNullOrEmpty(newUserSettings))
    {
        var path = Path.Combine(ApplicationInfo.UserDataDirectory, "user.config.json");
        // The staged import replaces the live config and is reloaded. The controls are then
        // refreshed so the assignments below write the imported values, not the old ones.
        File.Copy(newUserSettings, path, true);
        IsRestartRequired = true;
        Properties.UserSettings.LoadSettings();
        // The imported values are shown, so the lines below keep them.
        checkBoxSnapToGrid.Checked = Properties.UserSettings.Default.SnapToGrid;
        numericUpDownGridSize.Value = Properties.UserSettings.Default.GridSize;
        numericUpDownInterval.Value = Properties.UserSettings.Default.HotelRefreshInterval;
    }
    Properties.UserSettings.Default.SnapToGrid = checkBoxSnapToGrid.Checked;
    Properties.UserSettings.Default.GridSize = (int)numericUpDownGridSize.Value;
    Properties.UserSettings.Default.HotelRefreshInterval = (int)numericUpDownInterval.Value;
    Properties.UserSettings.SaveSettings();
    // A disabled Apply tells buttonOK_Click that the save went through.
    buttonApply.Enabled = false;
}
private void buttonOK_Click(object sender, EventArgs e)
{
    // Runs Apply through the same handler, then closes with OK only if Apply ended disabled.
    Invoke(new EventHandler(buttonApply_Click), buttonApply, EventArgs.Empty);
    if (!buttonApply.Enabled)
    {
        DialogResult = DialogResult.OK;
        Close();
    }
}

private async void buttonResetLEDs_Click(object sender, EventArgs e)
{
    if (inResetLEDs)
    {
        return;
    }
    inResetLEDs = true;

    var layouts = Properties.UserSettings.Default.Layouts;

    var tasks = new List<Task>();
    using (var hourglass = new Hourglass())
    {
        foreach (var layout in layouts)
        {
            foreach (var hotel in layout.Hotels)
            {
                // Each hotel gets its own thread-pool task, so hotels are handled in parallel. One
                // hotel failing is logged and does not stop the others.
                tasks.Add(Task.Run(async () =>
                {
                    using (var client = new digiCardHotel.Client())
                    {
                        try
                        {
                            await client.ConnectAsync(IPAddress.Parse(hotel.IPAddress), 4616);
                            if (client.Login(hotel.Password))
                            {
                                foreach (var dimension in client.GetDimensions())
                                {
                                    for (int slotNumber = 0; slotNumber < dimension.Slots; slotNumber++)
                                    {
                                        var slotStatus = client.GetSlotStatus(dimension.SerialNumber, slotNumber);
                                        // Only slots with the IdentifySlot bit set are written.
                                        // Clearing just that bit keeps every other status flag as
                                        // it was.
                                        if ((slotStatus & digiCardHotel.SlotStatus.IdentifySlot) == digiCardHotel.SlotStatus.IdentifySlot)
                                        {
                                            slotStatus &= ~digiCardHotel.SlotStatus.IdentifySlot;
                                            client.SetSlotStatus(dimension.SerialNumber, slotNumber, slotStatus);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.WriteException(ex);
                        }
                    }
                }));
            }
        }
        // Awaited inside the using, so the hourglass stays until every hotel is done; with no
        // hotels this completes at once.
        await Task.WhenAll(tasks.ToArray());
    }
    inResetLEDs = false;
}
private void buttonExport_Click(object sender, EventArgs e)
{
    var prompt = new PasswordPrompt(PromptFor.CreatePassword, saveFileDialog.Title);
    if (prompt.ShowDialog() == DialogResult.OK)
    {
        saveFileDialog.FileName = ApplicationInfo.Title + ".config.json";
        saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        if (saveFileDialog.ShowDialog() == DialogResult.OK)
        {
            var text = JsonConvert.SerializeObject(Properties.UserSettings.Default);
            dynamic jsonObject = JsonConvert.DeserializeObject(text);
            // Only a hash of the export password goes into the file; import checks the entered
            // password against it.
            jsonObject.Add(new JProperty("Password", Crypto.HashPassword(prompt.Password)));
            foreach (var layout in jsonObject.Layouts)
            {
                foreach (var hotel in layout.Hotels)
                {
                    var ip = (byte[])IPAddress.Parse(hotel.IPAddress.Value).GetAddressBytes();
                    var index = ip[ip.Length - 1];

                    if (hotel.Password.Value != null)
                    {
                        var encrypted = (byte[])Convert.FromBase64String(hotel.Password.Value);
                        var decrypted = new ByteArray(256);
                        // The DPAPI-decrypted password is copied from offset 0 into a ByteArray
                        // created with size 256 before the portable encryption.
                        decrypted.SetRange(0, ProtectedData.Unprotect(encrypted, entropy, DataProtectionScope.CurrentUser));
                        hotel.Password.Value = Convert.ToBase64String(ObveRix.Cryptography.Data.Encrypt(decrypted.ToBytes(), index));
                    }
                }
            }
            // The hash covers the JSON as serialized at this point, Password included and Hash not
            // yet added. Import removes Hash and serializes again to rebuild exactly these bytes.
            text = JsonConvert.SerializeObject(jsonObject);
            using (var md5 = MD5.Create())
            {
                // Json.NET writes the byte array as a Base64 string, which import reads back with
                // Convert.FromBase64String.
                jsonObject.Add(new JProperty("Hash", md5.ComputeHash(Encoding.UTF8.GetBytes(text))));
            }
            var jsonSerializer = new JsonSerializer
            {
                Formatting = Formatting.Indented
            };
            using (var sw = new StreamWriter(saveFileDialog.FileName))
            {
                jsonSerializer.Serialize(sw, jsonObject);
            }
        }
    }
}

private void buttonImport_Click(object sender, EventArgs e)
{
    openFileDialog.FileName = ApplicationInfo.Title + ".config.json";
    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    if (openFileDialog.ShowDialog() == DialogResult.OK)
    {
        var prompt = new PasswordPrompt(PromptFor.EnterPassword, openFileDialog.Title);
        if (prompt.ShowDialog() == DialogResult.OK)
        {
            // Cleared first, so a failed or rejected import leaves nothing staged for Apply.
            newUserSettings = null;
            try
            {
                var text = File.ReadAllText(openFileDialog.FileName);
                dynamic jsonObject = JsonConvert.DeserializeObject(text);
                var hash = (byte[])Convert.FromBase64String(jsonObject.Hash.Value);
                jsonObject.Remove("Hash");
                text = JsonConvert.SerializeObject(jsonObject);
                using (var md5 = MD5.Create())
                {
                    if (!ByteArray.Equals(md5.ComputeHash(Encoding.UTF8.GetBytes(text)), hash))
                    {
                        WarningBox.Show(this, "File signature incorrect.", "Configuration file has been altered.", openFileDialog.Title);
                        return;
                    }
                }
                // The integrity check runs before the password check, and both return without
                // staging anything.
                if (!Crypto.VerifyHashedPassword(((string)jsonObject.Password.Value), prompt.Password))
                {
                    WarningBox.Show(this, "Password incorrect.", "Unable to unlock configuration file.", openFileDialog.Title);
                    return;
                }
                foreach (var layout in jsonObject.Layouts)
                {
                    foreach (var hotel in layout.Hotels)
                    {
                        var ip = (byte[])IPAddress.Parse(hotel.IPAddress.Value).GetAddressBytes();
                        var index = ip[ip.Length - 1];

                        if (hotel.Password.Value != null)
                        {
                            var encrypted = Convert.FromBase64String((string)hotel.Password.Value);
                            var decrypted = ObveRix.Cryptography.Data.Decrypt(encrypted, index);
                            // Protected with the current user's DPAPI scope, the form the export
                            // path and stored settings expect.
                            hotel.Password.Value = Convert.ToBase64String(ProtectedData.Protect(decrypted, entropy, DataProtectionScope.CurrentUser));
                        }
                    }
                }
                // The export password hash is dropped so that it never reaches the live config.
                jsonObject.Remove("Password");
                // Nothing is written to the live config yet; Apply does the copy, so Cancel
                // discards the import.
                var tempFile = Path.GetTempFileName();
                File.WriteAllText(tempFile, JsonConvert.SerializeObject(jsonObject));
                newUserSettings = tempFile;
                buttonApply.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }
    }
}

private void linkApplication_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
    if (linkApplication.Tag != null)
    {
        // Process.Start opens the URL with the system's default handler.
        Process.Start((string)linkApplication.Tag);
    }
}
private void linkWebServiceError_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
    if (linkWebServiceError.Tag != null)
    {
        ExceptionHelper.ShowExceptionInfo((Exception)linkWebServiceError.Tag);
    }
}
private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
{
    // Rows 3, 6, 9 and 12 get a horizontal line across the middle of each cell, e.g. a cell with
    // Top 40 and Height 20 gets a line at y = 50.
    if (new[] { 3, 6, 9, 12 }.Contains(e.Row))
    {
        using (var pen = new Pen(ColorTranslator.FromHtml("#166686")))
        {
            e.Graphics.DrawLine(pen, e.CellBounds.X, e.CellBounds.Top + e.CellBounds.Height / 2, e.CellBounds.Right, e.CellBounds.Top + e.CellBounds.Height / 2);
        }
    }

}
protected override void Dispose(bool disposing)
{
    // Disposes the components container, which holds the tooltip created in InitializeComponent.
    if (disposing && components != null)
    {
        components.Dispose();
    }
    base.Dispose(disposing);
}
}
}
