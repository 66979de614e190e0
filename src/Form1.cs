/*
 * Builds a grid world, runs a search over it and animates the result cell by cell on a WinForms
 * form, and also holds a console routine that runs a path search on a small fixed grid and prints
 * it. OnFormLoad sets defaults and clicks Apply, which fills the shared Maze and repaints the
 * whole grid. Start clicks Stop, solves, writes stats, then creates the Steps enumerator and
 * starts the timer. Each tick advances Steps by one, points Renderer at a DrawState for that
 * single cell and invalidates only its rectangle. When Steps runs out, or on Stop, Renderer is
 * cleared so OnPaint goes back to drawing every cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.IO;

public sealed partial class MainForm2 : Form
{
    public delegate void FrameRenderer(Graphics graphics);
    /// <summary>
    /// When non-null, OnPaint calls this instead of drawing the full grid; OnAnimationTick sets it
    /// for every step, and the end of the steps or Stop clears it.
    /// </summary>
    public FrameRenderer Renderer;
    public WorldState CurrentResult;
    /// <summary>
    /// Advanced once per timer tick; replaced on every Start.
    /// </summary>
    public IEnumerator<CellChange> Steps;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button ApplyButton;
    private System.Windows.Forms.ComboBox PresetBox;
    private System.Windows.Forms.ComboBox ModeBox;
    private System.Windows.Forms.ComboBox HeuristicBox;
    private System.Windows.Forms.ComboBox OptionBox;
    private System.Windows.Forms.Label BoardLabel;
    private System.Windows.Forms.Label SizeLabel;
    private System.Windows.Forms.Label OptionLabel;
    private System.Windows.Forms.Label ValueLabel;
    private System.Windows.Forms.ComboBox ValueBox;
    private System.Windows.Forms.Label WeightLabel;
    private System.Windows.Forms.Button StartButton;
    private System.Windows.Forms.Label StatsLabel;
    private System.Windows.Forms.RichTextBox StatsBox;
    private System.Windows.Forms.ComboBox DirectionsBox;
    private System.Windows.Forms.Label DirectionsLabel;
    private System.Windows.Forms.ComboBox RateBox;
    private System.Windows.Forms.Label SpeedCaption;
    private System.Windows.Forms.Button StopButton;
    private System.Windows.Forms.Label ActiveLegend;
    private System.Windows.Forms.Label LegendCaption;
    private System.Windows.Forms.Label BlackLegend;
    private System.Windows.Forms.Label CyanLegend;
    private System.Windows.Forms.Label LegendTitle;
    private System.Windows.Forms.Label LightCyanLegend;
    private System.Windows.Forms.Label NoteLabel;
    private System.Windows.Forms.Label RedLegend;
    private System.Windows.Forms.Label BlueLegend;
    private System.Windows.Forms.Label LegendNote;
    private System.Windows.Forms.Label GreenLegend;
    private System.Windows.Forms.Label MovesLabel;
    private System.Windows.Forms.Label LightGreenLegend;
    private System.Windows.Forms.Label SearchLabel;
    private System.Windows.Forms.ComboBox MovesBox;
    private System.Windows.Forms.Label HeuristicLabel;
    private System.Windows.Forms.ComboBox ModeSelector;
    private System.Windows.Forms.Label ContextLabel;
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private System.Windows.Forms.ToolStripMenuItem toggleDoubleBufferItem;
    private System.Windows.Forms.Timer animationTimer;
    private System.Windows.Forms.ComboBox SpeedBox;
    private System.Windows.Forms.Label SpeedLabel;
    private System.Windows.Forms.Label MaxStepLabel;
    private System.Windows.Forms.ComboBox CountBox;
    
    public MainForm2()
    {
        InitializeComponent();
    }
    private void OnFormLoad(object sender, EventArgs e)
    {
        // The menu item and DoubleBuffered start out matching, because OnDoubleBufferToggle only
        // flips the property and so relies on both beginning true.
        toggleDoubleBufferItem.Checked = true;
        this.DoubleBuffered = true;
        bool scaled = false;
        if(File.Exists("NodeScaling.txt"))
        {
            int width  = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            int capHeight = SystemInformation.CaptionHeight;
            // Stretches the form toward the primary screen; for example, a 1920-pixel screen over
            // a 960-pixel client width gives a horizontal factor of 2.0.
            SizeF scale = new SizeF((float)width/this.ClientSize.Width, (float)height/(this.Size.Height + capHeight/4));
            this.Scale(scale);
            scaled = true;
        }
        
        FillSpeedOptions();
        ResetSelections();
        // Runs after ResetSelections because Apply reads the size and mode boxes to build the
        // first Maze that OnPaint needs.
        this.InvokeOnClick(ApplyButton,null);
        
     // Centering comes after scaling so it uses the scaled size.
     this.CenterToScreen();
        if(scaled)
        {
            this.Left-=3;
        }
        
    }
    private void FillSpeedOptions()
    {
        // Speeds 1 to 200; index 29 holds 30, giving an interval of 1000/30 = 33 ms, which matches
        // the designer default.
        for(int i=1;i<=200;i++)
        {
        SpeedBox.Items.Add(i);
        }
    }
    private void ResetSelections()
    {
        // Indices depend on the item order in the resources. ModeSelector is set before ValueBox
        // because changing it fires OnModeChanged, which refills ValueBox; in mode 0, index 1 is
        // "5%".
        PresetBox.SelectedIndex = 13;
        ModeSelector.SelectedIndex = 0;
        ValueBox.SelectedIndex = 1;
        OptionBox.SelectedIndex = 0;
        ModeBox.SelectedIndex = 1;
        HeuristicBox.SelectedIndex = 2;
        DirectionsBox.SelectedIndex = 0;
        RateBox.SelectedIndex = 0;
        MovesBox.SelectedIndex =0;
        SpeedBox.SelectedIndex = 29;
        CountBox.SelectedIndex = 0;
    
    }

    /// <summary>
    /// Draws one search step per tick, clipped to a single cell.
    /// </summary>
    private void OnAnimationTick(object sender, EventArgs e)
    {
        DrawState state = new DrawState();
        if(!Steps.MoveNext())
        {
            animationTimer.Stop();
            Renderer = null;
            return;
        }
        state.Change = Steps.Current;
        Rectangle R = this.ClientRectangle;
        // The right 22% of the client area holds the controls. For example, a 1000-pixel width
        // leaves 780 pixels, so 78 columns are 10 pixels each.
        int width  = R.Width - (int)(R.Width * 0.22);
        int height = R.Height;
        uint columns = Maze.Width;
        int  rows = (int)Maze.Height;
        float dx = (float)width/columns;
        float dy = (float)height/rows;
        int x = (int)(state.Change.PositionX * dx);
        int y = (int)(state.Change.PositionY * dy);
        // Uses the same +1 offset and -1 size as OnPaint, so the step cell lines up with the grid
        // and the one-pixel gap between cells stays visible.
        state.Bounds = new Rectangle(x+1,y+1, (int)dx-1, (int)dy-1);
        Renderer = new FrameRenderer(state.Draw);
        // Invalidating only this rectangle keeps the rest of the last full drawing on screen.
        this.Invalidate(state.Bounds);
    }
    
    private void OnPaint(object sender, PaintEventArgs e)
    {
        // During animation only the step cell is drawn; at any other time the whole grid is
        // redrawn.
        if (Renderer != null)
        {
            Renderer(e.Graphics);
        }
        else
        {
            Rectangle R = this.ClientRectangle;
            int width  = R.Width - (int)(R.Width * 0.22);
            int height = R.Height;
            uint columns = Maze.Width;
            int  rows = (int)Maze.Height;
            float dx = (float)width/columns;
            float dy = (float)height/rows;
            Graphics graphics = e.Graphics;
            Pen pen = new Pen(Brushes.Red);
            pen.Width = 2;
            graphics.DrawRectangle(pen,0,0,width,height);
            pen.Dispose();
            
            for (int X = 0; X < columns; X++)
            {
                for (int Y = 0; Y < rows; Y++)
                {
                    int x = (int)((X) * dx);
                    int y = (int)((Y) * dy);
                    
                    // Yellow stays in place for any cell value outside 0 to 5.
                    Brush brush = Brushes.Yellow;
                    byte[,] cells = Maze.Cells;
                    
                    // Cells are indexed column first, as [X,Y].
                    switch(cells[X,Y])
                    {                   
                    case 0:
                    brush = System.Drawing.Brushes.LightCyan;
                    break;
                    case 1:
                    brush = System.Drawing.Brushes.Black;
                    break;
                    case 2:
                    brush = System.Drawing.Brushes.DarkRed;
                    break;
                    case 3:
                    brush = System.Drawing.Brushes.DarkBlue;
                    break;
                    case 4:
                    brush = System.Drawing.Brushes.DarkGreen;
                    break;
                    case 5:
                    brush = System.Drawing.Brushes.LightGreen;
                    break;
                    }
                    Rectangle nodeRec = new Rectangle(x+1,y+1, (int)dx-1, (int)dy-1);
                    graphics.FillRectangle(brush,nodeRec);
                }
            }
        }
    }

    /// <summary>
    /// Clicks Stop first so any running animation halts and the cells are restored before Maze is
    /// rebuilt.
    /// </summary>
    private void OnApplyClick(object sender,EventArgs e)
    {
        // Generates Node Space for use.
        this.InvokeOnClick(StopButton,null);
        uint width = 0;
        uint height = 0;
        // Preset text is expected as "W*H"; if the split does not give exactly two parts, width
        // and height stay 0 when passed to Maze.
        string[] sizes = PresetBox.Text.Split('*');
        if(sizes.Length==2)
        {
            width  = Convert.ToUInt32(sizes[0]);
            height = Convert.ToUInt32(sizes[1]);
            
        }
        
        if(ModeSelector.SelectedIndex == 0)
        {
            // Strips the trailing '%' so "25%" becomes 25; this parse only fits mode 0, where
            // ValueBox holds percentages.
            int percent = Convert.ToInt32(ValueBox.Text.Substring(0,ValueBox.Text.Length-1));
            // Any OptionBox choice after the first gives 1, the first gives 0.
            int endpoints = OptionBox.SelectedIndex > 0 ? 1 : 0;
            Maze.Initialize(width, height, percent, endpoints );
        }else if(ModeSelector.SelectedIndex == 1)
        {
            int endpoints = OptionBox.SelectedIndex > 0 ? 1 : 0;
            // Here ValueBox holds "Adjacent" (0) or "2 Hop" (1), so the index is passed rather
            // than the text.
            Maze.InitializeWithGenerator(width, height, ValueBox.SelectedIndex, endpoints );
        }else{
            int endpoints = OptionBox.SelectedIndex > 0 ? 1 : 0;
            Maze.InitializeWithWalls(width, height, ValueBox.SelectedIndex, endpoints );
        }
        
        this.Invalidate();
    }
    
    private void OnStartClick(object sender, EventArgs e)
    {
        // Clicking Stop first restores the cells and stops any earlier animation before a new
        // solve.
        this.InvokeOnClick(StopButton,null);
        
        int algorithm = ModeBox.SelectedIndex;
        
        StringBuilder numbers;
        
        WorldState sim;
        
        int heuristic = HeuristicBox.SelectedIndex;
        int directions = DirectionsBox.SelectedIndex;
        float weight = (float)Convert.ToDouble(RateBox.Text);
        int jump = MovesBox.SelectedIndex;
        int maxStep = Convert.ToInt32(CountBox.Text);
        
        // The DirectionsBox choice is passed as a flag: true only for its first entry.
        sim = Maze.Solve(algorithm, directions == 0, heuristic, jump, maxStep, weight);
        
        numbers = new StringBuilder();
        
        // The stats begin with one of two words, chosen by whether the search found its goal.
        if(sim.Found)
        {
            numbers.Append("Reset "); 
        }else{
            numbers.Append("Break at "); 
        }
        numbers.Append("Nodes Simulated: "+ Maze.Width.ToString() + "x" + Maze.Height.ToString() +"}");
        
        numbers.Append("Actual: "+ sim.Path.Count.ToString() +"}");
        numbers.Append("Links Spotted: {"+ sim.Tree.Count.ToString() +"}");
        numbers.Append("Time: {"+ sim.MaxDepth.ToString() +"}");
        numbers.Append("Cost: {"+ sim.Elapsed.ToString() +"}");


        StatsBox.Clear();
        StatsBox.AppendText(numbers.ToString());

        this.CurrentResult = sim;
        // The timer consumes this enumerator, one element per tick.
        this.Steps = CreateSteps().GetEnumerator();
                    
        animationTimer.Start();
    }
    
    private void OnStopClick(object sender, EventArgs e)
    {
        // Cells are restored even when no animation is running; the timer is stopped only if it is
        // enabled.
        Maze.RestoreCells();
        if(animationTimer.Enabled)
        {
            Renderer=null;
            animationTimer.Stop();
        }
        // Renderer is null at this point, so this repaint draws the full grid.
        this.Invalidate();
    }
    private void OnModeChanged(object sender, EventArgs e)
    {
        ValueBox.Items.Clear();
        if(ModeSelector.SelectedIndex == 0)
        {
            // Fills 20 entries, "0%" to "95%" in steps of 5.
            for(int i=0;i<100;i+=5)
            {
                ValueBox.Items.Add(i.ToString() + "%");
            }
        }else{
            ValueBox.Items.Add("Adjacent");
            ValueBox.Items.Add("2 Hop");
        }
        // Reselects the first entry because Clear drops the selection.
        ValueBox.SelectedIndex = 0;
        
    }
    private void OnDoubleBufferToggle(object sender, EventArgs e)
    {
        this.DoubleBuffered = !this.DoubleBuffered;
    }
    private void OnSpeedChanged(object sender, EventArgs e)
    {
        // Integer division: speed 200 gives 5 ms, speed 3 gives 333 ms.
        animationTimer.Interval = (1000 / Convert.ToInt32(SpeedBox.Text));
    }
    
    private void OnCountChanged(object sender, EventArgs e)
    {
        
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
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        this.ApplyButton = new System.Windows.Forms.Button();
        this.PresetBox = new System.Windows.Forms.ComboBox();
        this.ModeBox = new System.Windows.Forms.ComboBox();
        this.HeuristicBox = new System.Windows.Forms.ComboBox();
        this.OptionBox = new System.Windows.Forms.ComboBox();
        this.BoardLabel = new System.Windows.Forms.Label();
        this.SizeLabel = new System.Windows.Forms.Label();
        this.OptionLabel = new System.Windows.Forms.Label();
        this.ValueLabel = new System.Windows.Forms.Label();
        this.ValueBox = new System.Windows.Forms.ComboBox();
        this.WeightLabel = new System.Windows.Forms.Label();
        this.StartButton = new System.Windows.Forms.Button();
        this.StatsLabel = new System.Windows.Forms.Label();
        this.StatsBox = new System.Windows.Forms.RichTextBox();
        this.DirectionsBox = new System.Windows.Forms.ComboBox();
        this.DirectionsLabel = new System.Windows.Forms.Label();
        this.RateBox = new System.Windows.Forms.ComboBox();
        this.SpeedCaption = new System.Windows.Forms.Label();
        this.StopButton = new System.Windows.Forms.Button();
        this.ActiveLegend = new System.Windows.Forms.Label();
        this.LegendCaption = new System.Windows.Forms.Label();
        this.BlackLegend = new System.Windows.Forms.Label();
        this.CyanLegend = new System.Windows.Forms.Label();
        this.LegendTitle = new System.Windows.Forms.Label();
        this.LightCyanLegend = new System.Windows.Forms.Label();
        this.NoteLabel = new System.Windows.Forms.Label();
        this.RedLegend = new System.Windows.Forms.Label();
        this.BlueLegend = new System.Windows.Forms.Label();
        this.LegendNote = new System.Windows.Forms.Label();
        this.GreenLegend = new System.Windows.Forms.Label();
        this.MovesLabel = new System.Windows.Forms.Label();
        this.LightGreenLegend = new System.Windows.Forms.Label();
        this.SearchLabel = new System.Windows.Forms.Label();
        this.MovesBox = new System.Windows.Forms.ComboBox();
        this.HeuristicLabel = new System.Windows.Forms.Label();
        this.ModeSelector = new System.Windows.Forms.ComboBox();
        this.ContextLabel = new System.Windows.Forms.Label();
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.toggleDoubleBufferItem = new System.Windows.Forms.ToolStripMenuItem();
        this.animationTimer = new System.Windows.Forms.Timer(this.components);
        this.SpeedBox = new System.Windows.Forms.ComboBox();
        this.SpeedLabel = new System.Windows.Forms.Label();
        this.MaxStepLabel = new System.Windows.Forms.Label();
        this.CountBox = new System.Windows.Forms.ComboBox();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // ApplyButton
        // 
        resources.ApplyResources(this.ApplyButton, "ApplyButton");
        this.ApplyButton.Name = "ApplyButton";
        this.ApplyButton.UseVisualStyleBackColor = true;
        this.ApplyButton.Click += new System.EventHandler(this.OnApplyClick);
        // 
        // PresetBox
        // 
        this.PresetBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.PresetBox.FormattingEnabled = true;
        this.PresetBox.Items.AddRange(new object[] {
        resources.GetString("PresetBox.Items"),
        resources.GetString("PresetBox.Items1"),
        resources.GetString("PresetBox.Items2"),
        resources.GetString("PresetBox.Items3"),
        resources.GetString("PresetBox.Items4"),
        resources.GetString("PresetBox.Items5"),
        resources.GetString("PresetBox.Items6"),
        resources.GetString("PresetBox.Items7"),
        resources.GetString("PresetBox.Items8"),
        resources.GetString("PresetBox.Items9"),
        resources.GetString("PresetBox.Items10"),
        resources.GetString("PresetBox.Items11"),
        resources.GetString("PresetBox.Items12"),
        resources.GetString("PresetBox.Items13"),
        resources.GetString("PresetBox.Items14"),
        resources.GetString("PresetBox.Items15"),
        resources.GetString("PresetBox.Items16"),
        resources.GetString("PresetBox.Items17"),
        resources.GetString("PresetBox.Items18"),
        resources.GetString("PresetBox.Items19"),
        resources.GetString("PresetBox.Items20"),
        resources.GetString("PresetBox.Items21"),
        resources.GetString("PresetBox.Items22")});
        resources.ApplyResources(this.PresetBox, "PresetBox");
        this.PresetBox.Name = "PresetBox";
        // 
        // ModeBox
        // 
        this.ModeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ModeBox.FormattingEnabled = true;
        this.ModeBox.Items.AddRange(new object[] {
        resources.GetString("ModeBox.Items"),
        resources.GetString("ModeBox.Items1")});
        resources.ApplyResources(this.ModeBox, "ModeBox");
        this.ModeBox.Name = "ModeBox";
        // 
        // HeuristicBox
        // 
        this.HeuristicBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.HeuristicBox.FormattingEnabled = true;
        this.HeuristicBox.Items.AddRange(new object[] {
        resources.GetString("HeuristicBox.Items"),
        resources.GetString("HeuristicBox.Items1"),
        resources.GetString("HeuristicBox.Items2"),
        resources.GetString("HeuristicBox.Items3")});
        resources.ApplyResources(this.HeuristicBox, "HeuristicBox");
        this.HeuristicBox.Name = "HeuristicBox";
        // 
        // OptionBox
        // 
        this.OptionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.OptionBox.FormattingEnabled = true;
        this.OptionBox.Items.AddRange(new object[] {
        resources.GetString("OptionBox.Items"),
        resources.GetString("OptionBox.Items1")});
        resources.ApplyResources(this.OptionBox, "OptionBox");
        this.OptionBox.Name = "OptionBox";
        // 
        // BoardLabel
        // 
        resources.ApplyResources(this.BoardLabel, "BoardLabel");
        this.BoardLabel.Name = "BoardLabel";
        // 
        // SizeLabel
        // 
        resources.ApplyResources(this.SizeLabel, "SizeLabel");
        this.SizeLabel.Name = "SizeLabel";
        // 
        // OptionLabel
        // 
        resources.ApplyResources(this.OptionLabel, "OptionLabel");
        this.OptionLabel.Name = "OptionLabel";
        // 
        // ValueLabel
        // 
        resources.ApplyResources(this.ValueLabel, "ValueLabel");
        this.ValueLabel.Name = "ValueLabel";
        // 
        // ValueBox
        // 
        this.ValueBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ValueBox.FormattingEnabled = true;
        resources.ApplyResources(this.ValueBox, "ValueBox");
        this.ValueBox.Name = "ValueBox";
        // 
        // WeightLabel
        // 
        resources.ApplyResources(this.WeightLabel, "WeightLabel");
        this.WeightLabel.Name = "WeightLabel";
        // 
        // StartButton
        // 
        resources.ApplyResources(this.StartButton, "StartButton");
        this.StartButton.Name = "StartButton";
        this.StartButton.UseVisualStyleBackColor = true;
        this.StartButton.Click += new System.EventHandler(this.OnStartClick);
        // 
        // StatsLabel
        // 
        resources.ApplyResources(this.StatsLabel, "StatsLabel");
        this.StatsLabel.Name = "StatsLabel";
        // 
        // StatsBox
        // 
        resources.ApplyResources(this.StatsBox, "StatsBox");
        this.StatsBox.Name = "StatsBox";
        // 
        // DirectionsBox
        // 
        this.DirectionsBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.DirectionsBox.FormattingEnabled = true;
        this.DirectionsBox.Items.AddRange(new object[] {
        resources.GetString("DirectionsBox.Items"),
        resources.GetString("DirectionsBox.Items1")});
        resources.ApplyResources(this.DirectionsBox, "DirectionsBox");
        this.DirectionsBox.Name = "DirectionsBox";
        // 
        // DirectionsLabel
        // 
        resources.ApplyResources(this.DirectionsLabel, "DirectionsLabel");
        this.DirectionsLabel.Name = "DirectionsLabel";
        // 
        // RateBox
        // 
        this.RateBox.AutoCompleteCustomSource.AddRange(new string[] {
        resources.GetString("RateBox.AutoCompleteCustomSource"),
        resources.GetString("RateBox.AutoCompleteCustomSource1"),
        resources.GetString("RateBox.AutoCompleteCustomSource2"),
        resources.GetString("RateBox.AutoCompleteCustomSource3"),
        resources.GetString("RateBox.AutoCompleteCustomSource4"),
        resources.GetString("RateBox.AutoCompleteCustomSource5"),
        resources.GetString("RateBox.AutoCompleteCustomSource6"),
        resources.GetString("RateBox.AutoCompleteCustomSource7"),
        resources.GetString("RateBox.AutoCompleteCustomSource8"),
        resources.GetString("RateBox.AutoCompleteCustomSource9")});
        this.RateBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.RateBox.FormattingEnabled = true;
        this.RateBox.Items.AddRange(new object[] {
        resources.GetString("RateBox.Items"),
        resources.GetString("RateBox.Items1"),
        resources.GetString("RateBox.Items2"),
        resources.GetString("RateBox.Items3"),
        resources.GetString("RateBox.Items4"),
        resources.GetString("RateBox.Items5"),
        resources.GetString("RateBox.Items6"),
        resources.GetString("RateBox.Items7"),
        resources.GetString("RateBox.Items8"),
        resources.GetString("RateBox.Items9")});
        resources.ApplyResources(this.RateBox, "RateBox");
        this.RateBox.Name = "RateBox";
        // 
        // SpeedCaption
        // 
        resources.ApplyResources(this.SpeedCaption, "SpeedCaption");
        this.SpeedCaption.Name = "SpeedCaption";
        // 
        // StopButton
        // 
        resources.ApplyResources(this.StopButton, "StopButton");
        this.StopButton.Name = "StopButton";
        this.StopButton.UseVisualStyleBackColor = true;
        this.StopButton.Click += new System.EventHandler(this.OnStopClick);
        // 
        // ActiveLegend
        // 
        resources.ApplyResources(this.ActiveLegend, "ActiveLegend");
        this.ActiveLegend.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
        this.ActiveLegend.Name = "ActiveLegend";
        // 
        // LegendCaption
        // 
        resources.ApplyResources(this.LegendCaption, "LegendCaption");
        this.LegendCaption.Name = "LegendCaption";
        // 
        // BlackLegend
        // 
        resources.ApplyResources(this.BlackLegend, "BlackLegend");
        this.BlackLegend.BackColor = System.Drawing.Color.Black;
        this.BlackLegend.ForeColor = System.Drawing.SystemColors.ControlText;
        this.BlackLegend.Name = "BlackLegend";
        // 
        // CyanLegend
        // 
        resources.ApplyResources(this.CyanLegend, "CyanLegend");
        this.CyanLegend.BackColor = System.Drawing.Color.LightCyan;
        this.CyanLegend.ForeColor = System.Drawing.Color.LightCyan;
        this.CyanLegend.Name = "CyanLegend";
        // 
        // LegendTitle
        // 
        resources.ApplyResources(this.LegendTitle, "LegendTitle");
        this.LegendTitle.Name = "LegendTitle";
        // 
        // LightCyanLegend
        // 
        resources.ApplyResources(this.LightCyanLegend, "LightCyanLegend");
        this.LightCyanLegend.BackColor = System.Drawing.Color.LightCyan;
        this.LightCyanLegend.Name = "LightCyanLegend";
        // 
        // NoteLabel
        // 
        resources.ApplyResources(this.NoteLabel, "NoteLabel");
        this.NoteLabel.Name = "NoteLabel";
        // 
        // RedLegend
        // 
        resources.ApplyResources(this.RedLegend, "RedLegend");
        this.RedLegend.BackColor = System.Drawing.Color.Red;
        this.RedLegend.ForeColor = System.Drawing.Color.LightCyan;
        this.RedLegend.Name = "RedLegend";
        // 
        // BlueLegend
        // 
        resources.ApplyResources(this.BlueLegend, "BlueLegend");
        this.BlueLegend.BackColor = System.Drawing.Color.Blue;
        this.BlueLegend.ForeColor = System.Drawing.Color.LightCyan;
        this.BlueLegend.Name = "BlueLegend";
        // 
        // LegendNote
        // 
        resources.ApplyResources(this.LegendNote, "LegendNote");
        this.LegendNote.Name = "LegendNote";
        // 
        // GreenLegend
        // 
        resources.ApplyResources(this.GreenLegend, "GreenLegend");
        this.GreenLegend.BackColor = System.Drawing.Color.DarkGreen;
        this.GreenLegend.ForeColor = System.Drawing.Color.LightCyan;
        this.GreenLegend.Name = "GreenLegend";
        // 
        // MovesLabel
        // 
        resources.ApplyResources(this.MovesLabel, "MovesLabel");
        this.MovesLabel.Name = "MovesLabel";
        // 
        // LightGreenLegend
        // 
        resources.ApplyResources(this.LightGreenLegend, "LightGreenLegend");
        this.LightGreenLegend.BackColor = System.Drawing.Color.LightGreen;
        this.LightGreenLegend.ForeColor = System.Drawing.Color.LightCyan;
        this.LightGreenLegend.Name = "LightGreenLegend";
        // 
        // SearchLabel
        // 
        resources.ApplyResources(this.SearchLabel, "SearchLabel");
        this.SearchLabel.Name = "SearchLabel";
        // 
        // MovesBox
        // 
        this.MovesBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.MovesBox.FormattingEnabled = true;
        this.MovesBox.Items.AddRange(new object[] {
        resources.GetString("MovesBox.Items"),
        resources.GetString("MovesBox.Items1")});
        resources.ApplyResources(this.MovesBox, "MovesBox");
        this.MovesBox.Name = "MovesBox";
        // 
        // HeuristicLabel
        // 
        resources.ApplyResources(this.HeuristicLabel, "HeuristicLabel");
        this.HeuristicLabel.Name = "HeuristicLabel";
        // 
        // ModeSelector
        // 
        this.ModeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ModeSelector.FormattingEnabled = true;
        this.ModeSelector.Items.AddRange(new object[] {
        resources.GetString("ModeSelector.Items"),
        resources.GetString("ModeSelector.Items1"),
        resources.GetString("ModeSelector.Items2")});
        resources.ApplyResources(this.ModeSelector, "ModeSelector");
        this.ModeSelector.Name = "ModeSelector";
        this.ModeSelector.SelectedIndexChanged += new System.EventHandler(this.OnModeChanged);
        // 
        // ContextLabel
        // 
        resources.ApplyResources(this.ContextLabel, "ContextLabel");
        this.ContextLabel.Name = "ContextLabel";
        // 
        // contextMenu
        // 
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toggleDoubleBufferItem});
        this.contextMenu.Name = "contextMenu";
        resources.ApplyResources(this.contextMenu, "contextMenu");
        // 
        // toggleDoubleBufferItem
        // 
        this.toggleDoubleBufferItem.CheckOnClick = true;
        this.toggleDoubleBufferItem.Name = "toggleDoubleBufferItem";
        resources.ApplyResources(this.toggleDoubleBufferItem, "toggleDoubleBufferItem");
        this.toggleDoubleBufferItem.Click += new System.EventHandler(this.OnDoubleBufferToggle);
        // 
        // animationTimer
        // 
        this.animationTimer.Interval = 33;
        this.animationTimer.Tick += new System.EventHandler(this.OnAnimationTick);
        // 
        // SpeedBox
        // 
        this.SpeedBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.SpeedBox.FormattingEnabled = true;
        resources.ApplyResources(this.SpeedBox, "SpeedBox");
        this.SpeedBox.Name = "SpeedBox";
        this.SpeedBox.SelectedIndexChanged += new System.EventHandler(this.OnSpeedChanged);
        // 
        // SpeedLabel
        // 
        resources.ApplyResources(this.SpeedLabel, "SpeedLabel");
        this.SpeedLabel.Name = "SpeedLabel";
        // 
        // MaxStepLabel
        // 
        resources.ApplyResources(this.MaxStepLabel, "MaxStepLabel");
        this.MaxStepLabel.Name = "MaxStepLabel";
        // 
        // CountBox
        // 
        this.CountBox.AutoCompleteCustomSource.AddRange(new string[] {
        resources.GetString("CountBox.AutoCompleteCustomSource"),
        resources.GetString("CountBox.AutoCompleteCustomSource1"),
        resources.GetString("CountBox.AutoCompleteCustomSource2"),
        resources.GetString("CountBox.AutoCompleteCustomSource3"),
        resources.GetString("CountBox.AutoCompleteCustomSource4"),
        resources.GetString("CountBox.AutoCompleteCustomSource5"),
        resources.GetString("CountBox.AutoCompleteCustomSource6"),
        resources.GetString("CountBox.AutoCompleteCustomSource7"),
        resources.GetString("CountBox.AutoCompleteCustomSource8"),
        resources.GetString("CountBox.AutoCompleteCustomSource9")});
        this.CountBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.CountBox.FormattingEnabled = true;
        this.CountBox.Items.AddRange(new object[] {
        resources.GetString("CountBox.Items"),
        resources.GetString("CountBox.Items1"),
        resources.GetString("CountBox.Items2"),
        resources.GetString("CountBox.Items3"),
        resources.GetString("CountBox.Items4"),
        resources.GetString("CountBox.Items5"),
        resources.GetString("CountBox.Items6"),
        resources.GetString("CountBox.Items7"),
        resources.GetString("CountBox.Items8"),
        resources.GetString("CountBox.Items9")});
        resources.ApplyResources(this.CountBox, "CountBox");
        this.CountBox.Name = "CountBox";
        this.CountBox.SelectedIndexChanged += new System.EventHandler(this.OnCountChanged);
        // 
        // MainForm2
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ContextMenuStrip = this.contextMenu;
        this.Controls.Add(this.SearchLabel);
        this.Controls.Add(this.MovesLabel);
        this.Controls.Add(this.LightGreenLegend);
        this.Controls.Add(this.LegendNote);
        this.Controls.Add(this.GreenLegend);
        this.Controls.Add(this.BlueLegend);
        this.Controls.Add(this.NoteLabel);
        this.Controls.Add(this.RedLegend);
        this.Controls.Add(this.LightCyanLegend);
        this.Controls.Add(this.LegendTitle);
        this.Controls.Add(this.BlackLegend);
        this.Controls.Add(this.CyanLegend);
        this.Controls.Add(this.LegendCaption);
        this.Controls.Add(this.ActiveLegend);
        this.Controls.Add(this.StatsBox);
        this.Controls.Add(this.StatsLabel);
        this.Controls.Add(this.ValueLabel);
        this.Controls.Add(this.HeuristicLabel);
        this.Controls.Add(this.MaxStepLabel);
        this.Controls.Add(this.SpeedCaption);
        this.Controls.Add(this.SpeedLabel);
        this.Controls.Add(this.DirectionsLabel);
        this.Controls.Add(this.OptionLabel);
        this.Controls.Add(this.ContextLabel);
        this.Controls.Add(this.WeightLabel);
        this.Controls.Add(this.SizeLabel);
        this.Controls.Add(this.BoardLabel);
        this.Controls.Add(this.OptionBox);
        this.Controls.Add(this.MovesBox);
        this.Controls.Add(this.CountBox);
        this.Controls.Add(this.RateBox);
        this.Controls.Add(this.SpeedBox);
        this.Controls.Add(this.DirectionsBox);
        this.Controls.Add(this.HeuristicBox);
        this.Controls.Add(this.ModeSelector);
        this.Controls.Add(this.ValueBox);
        this.Controls.Add(this.ModeBox);
        this.Controls.Add(this.PresetBox);
        this.Controls.Add(this.StopButton);
        this.Controls.Add(this.StartButton);
        this.Controls.Add(this.ApplyButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MainForm2";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private sealed partial class DrawState
    {
        /// <summary>
        /// The step this state draws, and the cell rectangle computed for it in OnAnimationTick.
        /// </summary>
        public CellChange Change;
        public Rectangle Bounds;
    }
}
/// <summary>
/// Two ints plus a tag; only High and Low go into the packed value.
/// </summary>
public struct PackedPair
{
    public int High, Low;
    public int Tag;
    public PackedPair(int high, int low)
    {
        // Assigning a fresh default first zeroes every field, so Tag starts at 0.
        this = new PackedPair();
        High = high;
        Low = low;
    }
    public ulong Pack()
    {
        // High fills the upper 32 bits and Low, cast to uint, fills the lower 32 without sign
        // extension; High=1, Low=-1 gives 0x00000001FFFFFFFF.
        return (ulong)High << 32 | (uint)Low;
    }
}


internal sealed partial class Program
{
    public Program()
    {
    }
    /// <summary>
    /// Prints each row on its own line: cell value 1 becomes '·', values 10 to 17 become arrows,
    /// and every other value keeps the default character.
    /// </summary>
    private static void PrintGrid(byte[][] grid)
    {
        char a;
        
        foreach(byte[] row in grid)
        {
            foreach(byte cell in row)
            {
                a = '﹢';
                if(cell==1)
                {
                    a ='·';
                }
                switch (cell)
                {
                case 10:
                    a = '→';
                    break;
                case 11:
                    a = '↓';
                    break;
                case 12:
                    a = '←';
                    break;
                case 13:
                    a = '↑';
                    break;
                case 14:
                    a = '←';
                    break;
                case 15:
                    a = '↖';
                    break;
                case 16:
                    a = '↑';
                    break;
                case 17:
                    a = '↗';
                    break;
                }
                // Each cell is written as its character followed by three spaces.
                Console.Write("{0} ", a + " ");
            }
            Console.WriteLine();
        }
    }
    
    /// <summary>
    /// Builds an 11×11 grid with a wall wherever i+j is 9 or 10, except in row 3, leaving openings
    /// at (3,6) and (3,7). It then searches from (0,0) to (10,10) and marks each path point into
    /// the grid.
    /// </summary>
    private static void RunDemo(string[] args)
    {
        Scenario scenario = new Scenario();
        
        PathFinder finder = new PathFinder();
        finder.SetMapSize(10, 10);
        finder.SetDiagonal(false);
        finder.SetMaxStep(1);
        finder.SetHeuristic(Heuristics.ManhattanScaled);
        
        scenario.Cells = new byte[11][];
        for (int i = 0; i < scenario.Cells.Length; i++)
        {
            scenario.Cells[i] = new byte[11];
            for (int j = 0; j < scenario.Cells[i].Length; j++)
            {
                int sum = i + j;
                if (sum == 10 || sum == 9)
                {
                    if (i != 3)
                    {
                        scenario.Cells[i][j] = 1;
                    }
                }
            }
        }

        // The search consults the scenario's grid through this callback.
        finder.SetBlockCheck(scenario.IsBlocked);
        
        foreach(Point point in finder.FindPath(new Point(0,0,0), new Point(10,10,0)).Path)
        {
            // Keeps writes inside the 11-wide arrays, indices 0 to 10.
            if(point.GetX() <=10 && point.GetY()<=10)
            {
                scenario.Cells[point.GetX()][point.GetY()] = point.GetKind();
            }
            Console.WriteLine("Node Path:{0} {1}", point.GetX(), point.GetY());
        }
        
        PrintGrid(scenario.Cells);
        // Waits for console input before returning.
        Console.Read();
    }
    private sealed partial class Scenario
    {
        public byte[][] Cells;
    }
}
