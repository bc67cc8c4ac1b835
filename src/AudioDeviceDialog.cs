/*
 * Lets the user pick the audio input device and turn audio recording on or off, working on
 * CaptureSettings.Instance and the shared capturer. Loading takes a snapshot of the settings and
 * fills the device list. Picking a device switches the capturer at once and reloads that device's
 * lines. OK writes the choices into Instance; Cancel restores the snapshot and the capturer's
 * device; Refresh re-queries the devices and then reloads the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sydeto;
using Microsoft.Win32;
using BytescoutScreenCapturingLib;

public sealed class AudioDeviceDialog : System.Windows.Forms.Form
{
    /// <summary>
    /// LoadSettings takes this snapshot again on every call, so after a Refresh, Cancel returns to
    /// the refreshed state rather than the state when the dialog opened.
    /// </summary>
    private CaptureSettings snapshot;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.ComboBox cmbRecordSound;
    private System.Windows.Forms.Label lbRecordSound;
    private System.Windows.Forms.ComboBox cmbAudioLine;
    private System.Windows.Forms.Label lbAudioLine;
    private System.Windows.Forms.Button btnRefresh;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.CheckBox cbxRecordSpeaker;


    public AudioDeviceDialog()
    {
        InitializeComponent();
        LoadSettings();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.groupBox5 = new System.Windows.Forms.GroupBox();
        this.cmbRecordSound = new System.Windows.Forms.ComboBox();
        this.lbRecordSound = new System.Windows.Forms.Label();
        this.cmbAudioLine = new System.Windows.Forms.ComboBox();
        this.lbAudioLine = new System.Windows.Forms.Label();
        this.cbxRecordSpeaker = new System.Windows.Forms.CheckBox();
        this.btnRefresh = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOK = new System.Windows.Forms.Button();
        this.groupBox5.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBox5
        // 
        this.groupBox5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.groupBox5.Controls.Add(this.cmbRecordSound);
        this.groupBox5.Controls.Add(this.lbRecordSound);
        this.groupBox5.Controls.Add(this.cmbAudioLine);
        this.groupBox5.Controls.Add(this.lbAudioLine);
        this.groupBox5.Controls.Add(this.cbxRecordSpeaker);
        this.groupBox5.Location = new System.Drawing.Point(12, 12);
        this.groupBox5.Name = "groupBox5";
        this.groupBox5.Size = new System.Drawing.Size(391, 101);
        this.groupBox5.TabIndex = 1;
        this.groupBox5.TabStop = false;
        this.groupBox5.Text = "语音设置";
        // 
        // cmbRecordSound - 此处为音频输入设备
        // 
        this.cmbRecordSound.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.cmbRecordSound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbRecordSound.FormattingEnabled = true;
        this.cmbRecordSound.Location = new System.Drawing.Point(53, 42);
        this.cmbRecordSound.Name = "cmbRecordSound";
        this.cmbRecordSound.Size = new System.Drawing.Size(332, 21);
        this.cmbRecordSound.TabIndex = 1;
        this.cmbRecordSound.SelectedIndexChanged += new System.EventHandler(this.cmbRecordSound_SelectedIndexChanged);
        // 
        // lbRecordSound 音频输入设备： 录制背景音
        // 
        this.lbRecordSound.AutoSize = true;
        this.lbRecordSound.Location = new System.Drawing.Point(6, 45);
        this.lbRecordSound.Name = "lbRecordSound";
        this.lbRecordSound.Size = new System.Drawing.Size(41, 13);
        this.lbRecordSound.TabIndex = 5;
        this.lbRecordSound.Text = "输入源";
        // 
        // cmbAudioLine  输入音频线路
        // 
        this.cmbAudioLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.cmbAudioLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbAudioLine.FormattingEnabled = true;
        this.cmbAudioLine.Location = new System.Drawing.Point(53, 67);
        this.cmbAudioLine.Name = "cmbAudioLine";
        this.cmbAudioLine.Size = new System.Drawing.Size(332, 21);
        this.cmbAudioLine.TabIndex = 2;
        // 
        // lbAudioLine
        // 
        this.lbAudioLine.AutoSize = true;
        this.lbAudioLine.Location = new System.Drawing.Point(6, 70);
        this.lbAudioLine.Name = "lbAudioLine";
        this.lbAudioLine.Size = new System.Drawing.Size(27, 13);
        this.lbAudioLine.TabIndex = 3;
        this.lbAudioLine.Text = "线路";
        // 
        // cbxRecordSpeaker
        // 
        this.cbxRecordSpeaker.AutoSize = true;
        this.cbxRecordSpeaker.Checked = true;
        this.cbxRecordSpeaker.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbxRecordSpeaker.Location = new System.Drawing.Point(9, 19);
        this.cbxRecordSpeaker.Name = "cbxRecordSpeaker";
        this.cbxRecordSpeaker.Size = new System.Drawing.Size(89, 17);
        this.cbxRecordSpeaker.TabIndex = 0;
        this.cbxRecordSpeaker.Text = "启用音频录制";
        this.cbxRecordSpeaker.UseVisualStyleBackColor = true;
        // 
        // btnRefresh
        // 
        this.btnRefresh.Location = new System.Drawing.Point(126, 137);
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.Size = new System.Drawing.Size(115, 23);
        this.btnRefresh.TabIndex = 33;
        this.btnRefresh.Text = "刷新设备...";
        this.btnRefresh.UseVisualStyleBackColor = true;
        this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(328, 137);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 32;
        this.btnCancel.Text = "取消";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point(247, 137);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 31;
        this.btnOK.Text = "确定";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // AudioDeviceDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(415, 172);
        this.Controls.Add(this.btnRefresh);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.groupBox5);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "NonClosingConfigForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "音频设置";
        this.groupBox5.ResumeLayout(false);
        this.groupBox5.PerformLayout();
        this.ResumeLayout(false);

    }

    void LoadSettings()
    {
        Icon = ImageResources.GetPrimaryIcon();
        snapshot = CaptureSettings.Instance.Clone();
        cbxRecordSpeaker.Checked = CaptureSettings.Instance.AudioEnabled;
        cmbRecordSound.Items.Clear();
        foreach (string s in CaptureSettings.Instance.AudioDeviceNames)
        {
            cmbRecordSound.Items.Add(s);
        }
        // Assigning the index raises SelectedIndexChanged, which switches the capturer to that
        // device and fills the line list.
        cmbRecordSound.SelectedIndex = CaptureSettings.Instance.AudioDeviceIndex;
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
        CaptureSettings.Instance.RefreshAudioDevices();
        // RefreshAudioDevices sets AudioEnabled to true, so reloading re-checks the enable box.
        LoadSettings();
    }

    void btnOK_Click(object sender, EventArgs e)
    {
        CaptureSettings.Instance.AudioEnabled = cbxRecordSpeaker.Checked;
        CaptureSettings.Instance.AudioDeviceIndex = cmbRecordSound.SelectedIndex;
        CaptureSettings.Instance.AudioDeviceName = cmbRecordSound.SelectedItem.ToString();
        // The line names come from the combo, so they belong to the chosen device; when the device
        // has no lines, the previous line index stays.
        CaptureSettings.Instance.AudioDeviceLineNames.Clear();
        foreach (string s in cmbAudioLine.Items)
        {
            CaptureSettings.Instance.AudioDeviceLineNames.Add(s);
        }
        if (cmbAudioLine.Items.Count > 0)
        {
            CaptureSettings.Instance.AudioDeviceLineIndex = cmbAudioLine.SelectedIndex;
        }
        DialogResult = DialogResult.OK;
        Close();
    }

    void btnCancel_Click(object sender, EventArgs e)
    {
        // Replaces only the static reference, and switches the capturer back to the snapshot's
        // device. Code still holding the old Instance object keeps the edited values.
        CaptureSettings.Instance = snapshot;
        // Picking devices in the combo already switched the live capturer, and replacing Instance
        // alone would not undo that.
        CaptureEngine.gCapturer.CurrentAudioDeviceName = snapshot.AudioDeviceName;
        DialogResult = DialogResult.Cancel;
        Close();
    }

    void cmbRecordSound_SelectedIndexChanged(object sender, EventArgs e)
    {
        cmbAudioLine.Items.Clear();
        // The device is set first because the capturer reports the line count, line names and
        // current line for its current device.
        CaptureEngine.gCapturer.CurrentAudioDeviceName = cmbRecordSound.SelectedItem.ToString();
        for (int i = 0; i < CaptureEngine.gCapturer.CurrentAudioDeviceLineCount; i++)
        {
           cmbAudioLine.Items.Add(CaptureEngine.gCapturer.GetCurrentAudioDeviceLineName(i));//Retrieve the name of the audio source line
        }
        if (cmbAudioLine.Items.Count > 0)
        {
            cmbAudioLine.SelectedIndex = CaptureEngine.gCapturer.CurrentAudioDeviceLine;
        }
    }
}
