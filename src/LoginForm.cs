/*
 * A login window that lets the user through only when the typed text is a key in a static
 * dictionary, which the static constructor fills once per process. The SURE button, or Return in
 * the text box, runs the check. On a match the form hides itself and shows MainForm2, and closing
 * that window closes this one too. The fifth failed attempt closes the form, and CANCEL closes it
 * at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

public sealed class LoginForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Counts every SURE press and is never reset, so the limit holds for the form's whole
	/// lifetime.
	/// </summary>
	private int attemptCount;

	private static Dictionary<string, bool> passwords;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Label label1;

	private System.Windows.Forms.Label label2;

	private System.Windows.Forms.Label label3;

	private System.Windows.Forms.Label label4;

	private System.Windows.Forms.Label label5;

	private System.Windows.Forms.TextBox textBox2;

	private System.Windows.Forms.Button button1;

	private System.Windows.Forms.Button button2;

	private System.Windows.Forms.Panel panel1;

	static LoginForm()
	{
		passwords = new Dictionary<string, bool>();
		passwords.Add(StringDecoder.Lookup(-2097820319), true);
		passwords.Add(StringDecoder.Lookup(-2097820301), true);
		passwords.Add(StringDecoder.Lookup(-2097820291), true);
		passwords.Add(StringDecoder.Lookup(-2097820339), true);
		passwords.Add(StringDecoder.Lookup(-2097820323), true);
		DateTime d = DateTime.Now;
		string timeCode = d.ToString(StringDecoder.Lookup(-2097820368));
		// The time-based key is taken once from the local clock when the type is first used and
		// does not change afterwards; Add throws if it equals an earlier key.
		passwords.Add(timeCode, true);
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public LoginForm()
	{
		InitializeComponent();
	}

	private void button1_Click(object sender, EventArgs e)
	{
		bool boolian = false;
		this.attemptCount++;
		// Only whether the key is present matters; the stored bool is never read.
		if (!passwords.TryGetValue(this.textBox2.Text, out boolian))
		{
			// Because the counter rises before this check, attempts one to four clear the box for
			// a retry and the fifth closes the form.
			if (this.attemptCount < 5)
			{
				MessageBox.Show("PLEASE KEEP INPUT!\n" + "PLEASE WORDS!");
				this.textBox2.Text = string.Empty;
				this.textBox2.Focus();
				return;
			}
			MessageBox.Show("PLEASE WAIT,CLOSE!");
			this.Close();
			return;
		}
		this.Hide();
		MainForm2 form2 = new MainForm2();
		// Without this handler the hidden login form would stay open after MainForm2 closes.
		form2.Closed += this.mainForm_Closed;
		form2.Show();
	}

	private void button2_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void textBox2_KeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			// Return reuses the SURE handler, which does not read its event arguments.
			this.InvokeOnClick(this.button1, null);
		}
	}

	private void textBox2_TextChanged(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
		this.label1 = new Label();
		this.label2 = new Label();
		this.label3 = new Label();
		this.label4 = new Label();
		this.label5 = new Label();
		this.textBox2 = new TextBox();
		this.button1 = new Button();
		this.button2 = new Button();
		this.panel1 = new Panel();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
		this.label1.Location = new System.Drawing.Point(86, 29);
		this.label1.Name = "label1";
		this.label1.Size = new Size(73, 21);
		this.label1.TabIndex = 0;
		this.label1.Text = "Buy Ticket";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
		this.label2.Location = new System.Drawing.Point(165, 29);
		this.label2.Name = "label2";
		this.label2.Size = new Size(142, 21);
		this.label2.TabIndex = 1;
		this.label2.Text = "The Railway System";
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
		this.label3.Location = new System.Drawing.Point(86, 62);
		this.label3.Name = "label3";
		this.label3.Size = new Size(73, 21);
		this.label3.TabIndex = 0;
		this.label3.Text = "Password";
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
		this.label4.Location = new System.Drawing.Point(165, 62);
		this.label4.Name = "label4";
		this.label4.Size = new Size(73, 21);
		this.label4.TabIndex = 1;
		this.label4.Text = "USERINFO";
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
		this.label5.Location = new System.Drawing.Point(86, 93);
		this.label5.Name = "label5";
		this.label5.Size = new Size(73, 21);
		this.label5.TabIndex = 0;
		this.label5.Text = "Job Name";
		// 
		// textBox2
		// 
		this.textBox2.Location = new System.Drawing.Point(169, 93);
		this.textBox2.MaxLength = 32;
		this.textBox2.Name = "textBox2";
		this.textBox2.PasswordChar = '*';
		this.textBox2.Size = new Size(138, 21);
		this.textBox2.TabIndex = 2;
		this.textBox2.TextChanged += this.textBox2_TextChanged;
		this.textBox2.KeyUp += this.textBox2_KeyUp;
		// 
		// button1
		// 
		this.button1.Location = new System.Drawing.Point(90, 141);
		this.button1.Name = "button1";
		this.button1.Size = new Size(73, 21);
		this.button1.TabIndex = 3;
		this.button1.Text = "SURE";
		this.button1.UseVisualStyleBackColor = true;
		this.button1.Click += this.button1_Click;
		// 
		// button2
		// 
		this.button2.Location = new System.Drawing.Point(190, 141);
		this.button2.Name = "button2";
		this.button2.Size = new Size(73, 21);
		this.button2.TabIndex = 3;
		this.button2.Text = "CANCEL";
		this.button2.UseVisualStyleBackColor = true;
		this.button2.Click += this.button2_Click;
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.label3);
		this.panel1.Controls.Add(this.button2);
		this.panel1.Controls.Add(this.label1);
		this.panel1.Controls.Add(this.button1);
		this.panel1.Controls.Add(this.label2);
		this.panel1.Controls.Add(this.textBox2);
		this.panel1.Controls.Add(this.label5);
		this.panel1.Controls.Add(this.label4);
		this.panel1.Location = new System.Drawing.Point(0, 2);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(398, 198);
		this.panel1.TabIndex = 4;
		// 
		// LoginForm
		// 
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(398, 199);
		this.Controls.Add(this.panel1);
		this.Icon = (Icon)resources.GetObject("$this.Icon");
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "Form1";
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "THE-SAMPLE_TICKET SYSTEM";
		this.TopMost = true;
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}

	private void mainForm_Closed(object sender, EventArgs e)
	{
		this.Close();
	}
}
