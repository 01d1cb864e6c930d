namespace CLRMenuEditor
{
    partial class Form1
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.avail_list = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.new_windowid = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.new_name = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.new_imagepath = new System.Windows.Forms.TextBox();
            this.comboBox16 = new System.Windows.Forms.ComboBox();
            this.button5 = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.new_caption1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.new_caption2 = new System.Windows.Forms.TextBox();
            this.add_button = new System.Windows.Forms.Button();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.used_list = new System.Windows.Forms.ListBox();
            this.up_button = new System.Windows.Forms.Button();
            this.down_button = new System.Windows.Forms.Button();
            this.remove_button = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(860, 500);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox16);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(852, 474);
            this.tabPage1.Text = "Home Menu";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.avail_list);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 460);
            this.groupBox1.Text = "Available Pages";
            // 
            // avail_list
            // 
            this.avail_list.Location = new System.Drawing.Point(6, 19);
            this.avail_list.Name = "avail_list";
            this.avail_list.Size = new System.Drawing.Size(188, 433);
            this.avail_list.SelectedIndexChanged += new System.EventHandler(this.avail_list_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.new_windowid);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.new_name);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Controls.Add(this.comboBox5);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.new_imagepath);
            this.groupBox4.Controls.Add(this.comboBox16);
            this.groupBox4.Controls.Add(this.button5);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.new_caption1);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.new_caption2);
            this.groupBox4.Controls.Add(this.add_button);
            this.groupBox4.Location = new System.Drawing.Point(212, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(340, 230);
            this.groupBox4.Text = "Menu Item";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Window Id:";
            // 
            // new_windowid
            // 
            this.new_windowid.Location = new System.Drawing.Point(110, 22);
            this.new_windowid.Name = "new_windowid";
            this.new_windowid.Size = new System.Drawing.Size(220, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Name:";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // new_name
            // 
            this.new_name.Location = new System.Drawing.Point(110, 49);
            this.new_name.Name = "new_name";
            this.new_name.Size = new System.Drawing.Size(220, 20);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(6, 79);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(100, 20);
            this.label25.Text = "Background Type:";
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.Location = new System.Drawing.Point(110, 76);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(220, 21);
            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox5_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(6, 106);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 20);
            this.label14.Text = "Backdrop Name:";
            // 
            // new_imagepath
            // 
            this.new_imagepath.Location = new System.Drawing.Point(110, 103);
            this.new_imagepath.Name = "new_imagepath";
            this.new_imagepath.Size = new System.Drawing.Size(150, 20);
            // 
            // comboBox16
            // 
            this.comboBox16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox16.Location = new System.Drawing.Point(110, 103);
            this.comboBox16.Name = "comboBox16";
            this.comboBox16.Size = new System.Drawing.Size(220, 21);
            this.comboBox16.Visible = false;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(265, 101);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(65, 23);
            this.button5.Text = "Browse...";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(6, 133);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(100, 20);
            this.label26.Text = "Caption 1:";
            // 
            // new_caption1
            // 
            this.new_caption1.Location = new System.Drawing.Point(110, 130);
            this.new_caption1.Name = "new_caption1";
            this.new_caption1.Size = new System.Drawing.Size(220, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Caption 2:";
            // 
            // new_caption2
            // 
            this.new_caption2.Location = new System.Drawing.Point(110, 157);
            this.new_caption2.Name = "new_caption2";
            this.new_caption2.Size = new System.Drawing.Size(220, 20);
            // 
            // add_button
            // 
            this.add_button.Location = new System.Drawing.Point(110, 190);
            this.add_button.Name = "add_button";
            this.add_button.Size = new System.Drawing.Size(120, 23);
            this.add_button.Text = "Add / Update";
            this.add_button.Click += new System.EventHandler(this.add_button_Click);
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.used_list);
            this.groupBox16.Controls.Add(this.up_button);
            this.groupBox16.Controls.Add(this.down_button);
            this.groupBox16.Controls.Add(this.remove_button);
            this.groupBox16.Location = new System.Drawing.Point(558, 6);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(288, 460);
            this.groupBox16.Text = "Menu Items";
            // 
            // used_list
            // 
            this.used_list.Location = new System.Drawing.Point(6, 19);
            this.used_list.Name = "used_list";
            this.used_list.Size = new System.Drawing.Size(200, 433);
            this.used_list.SelectedIndexChanged += new System.EventHandler(this.used_list_SelectedIndexChanged);
            // 
            // up_button
            // 
            this.up_button.Location = new System.Drawing.Point(212, 19);
            this.up_button.Name = "up_button";
            this.up_button.Size = new System.Drawing.Size(70, 23);
            this.up_button.Text = "Up";
            this.up_button.Click += new System.EventHandler(this.up_button_Click);
            // 
            // down_button
            // 
            this.down_button.Location = new System.Drawing.Point(212, 48);
            this.down_button.Name = "down_button";
            this.down_button.Size = new System.Drawing.Size(70, 23);
            this.down_button.Text = "Down";
            this.down_button.Click += new System.EventHandler(this.down_button_Click);
            // 
            // remove_button
            // 
            this.remove_button.Location = new System.Drawing.Point(212, 77);
            this.remove_button.Name = "remove_button";
            this.remove_button.Size = new System.Drawing.Size(70, 23);
            this.remove_button.Text = "Remove";
            this.remove_button.Click += new System.EventHandler(this.remove_button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.button4);
            this.groupBox2.Controls.Add(this.button6);
            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Location = new System.Drawing.Point(212, 242);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(340, 100);
            this.groupBox2.Text = "Home Files";
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.Location = new System.Drawing.Point(10, 22);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(320, 20);
            this.checkBox1.Text = "Show the RSS feed";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(10, 55);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(100, 23);
            this.button4.Text = "Load";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(120, 55);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(100, 23);
            this.button6.Text = "Save";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(230, 55);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 23);
            this.button2.Text = "Generate";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(884, 524);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form1";
            this.Text = "CLR Menu Editor";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
