// The start: does the host program's part, and no more. It builds a small parametric model from
// the module's classes, runs each of the module's assertions on it and prints their results.
// Usage: Example.exe p=3     (the inverse method's reference valuation)
//        Example.exe --options  (the options panel in a window standing in for the settings dialog)
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.PAR.Assertions;
using PAT.PAR.GUI;
using PAT.PAR.LTS;

static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment; only the --options path opens a window.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        // The options window is checked first and returns before any model is built, so it never
        // reads a p= value.
        if (args.Length == 1 && args[0] == "--options")
        {
            ShowOptions();
            return 0;
        }
        // Any other argument count or form exits with code 2.
        if (args.Length != 1 || !args[0].StartsWith("p="))
        {
            Console.Error.WriteLine("usage: Example.exe p=<value> | --options");
            return 2;
        }
        // "p=abc" or a bare "p=" makes int.Parse throw FormatException.
        int p = int.Parse(args[0].Substring(2));

        // The constructor replaces the static parameter list with ["p"] and reinitializes the
        // constraint parameters, so this must happen before any constraint is built.
        Specification spec = new Specification(new List<string> { "p" });
        spec.SpecValuation.Variables["x"] = new IntConstant(1);
        // Since x starts at 1, "goal" already holds in the initial valuation.
        spec.DeclarationDatabase["goal"] = new PrimitiveApplication("==", new Variable("x"), new IntConstant(1));

        // P() = ((Skip timeout[5] Stop) within[p])
        DefinitionRef P = Define(spec, "P", new PARWithinProcess(new TimeOutProcess(new Skip(), new Stop(), new IntConstant(5), 0), new Variable("p"), 0));
        // Q() = (Stop timeout[1] Q()): a cycle of timeouts, so Q diverges.
        Definition q = new Definition("Q", new string[0], null);
        // Q is registered before its body exists because the body refers to Q itself. The
        // DefinitionRef constructor only reads the name and arguments, so building it before
        // Process is set works.
        spec.DefinitionDatabase["Q"] = q;
        q.Process = new TimeOutProcess(new Stop(), new DefinitionRef(q), new IntConstant(1), 0);
        DefinitionRef Q = new DefinitionRef(q);
        // S() = ((Skip waituntil[p]) |> Stop)
        DefinitionRef S = Define(spec, "S", new Interrupt(new PARWaituntilProcess(new Skip(), new Variable("p"), 0), new Stop()));

        // The inverse method takes p = value from the command line as its reference point.
        List<KeyValuePair<string, Expression>> reference = new List<KeyValuePair<string, Expression>>
        {
            new KeyValuePair<string, Expression>("p", new IntConstant(p))
        };
        // Only this assertion is given an engine name; the rest pass null.
        Run(spec, new PARInverseMethod(P, reference), "With state equivalence reduction");
        Run(spec, new PARSynthesisReachability(P, "goal"), null);
        Run(spec, new PARAssertionDeadLock(P), null);
        Run(spec, new PARAssertionDeadLock(S, true), null);
        Run(spec, new PARAssertionDivergence(Q), null);
        Run(spec, new PARAssertionReachabilityWith(P, "goal", QueryConstraintType.MIN, new Variable("x")), null);
        Run(spec, new PARAssertionReachabilityWith(P, "goal", QueryConstraintType.MAX, new PrimitiveApplication("+", new Variable("x"), new IntConstant(1))), null);
        Run(spec, new PARAssertionRefinement(S, P), null);
        Run(spec, new PARAssertionRefinementF(S, P), null);
        Run(spec, new PARAssertionRefinementFD(Q, P), null);
        return 0;
    }

    /// <summary>
    /// The definition has no parameters, so the returned call has no arguments and unfolding it
    /// substitutes nothing.
    /// </summary>
    static DefinitionRef Define(Specification spec, string name, PARProcess body)
    {
        Definition definition = new Definition(name, new string[0], body);
        spec.DefinitionDatabase[name] = definition;
        return new DefinitionRef(definition);
    }

    static void Run(Specification spec, AssertionBase assertion, string engine)
    {
        assertion.Initialize(spec);
        assertion.SelectedEngineName = engine;
        assertion.RunVerification();
        Console.WriteLine("=== " + assertion);
        Console.WriteLine(assertion.GetResultString());
    }

    /// <summary>
    /// The panel's stored values are loaded before the window runs. OK writes them back and closes
    /// the window, while Reset restores the defaults and leaves it open. Application.Run blocks
    /// until the window closes.
    /// </summary>
    static void ShowOptions()
    {
        OptionPanel panel = new OptionPanel { Dock = DockStyle.Fill };
        Form dialog = new Form { Text = "Options", Width = 440, Height = 360 };
        // Right-to-left flow puts the first-added OK button at the right edge.
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        Button ok = new Button { Text = "OK" };
        Button reset = new Button { Text = "Reset" };
        ok.Click += (sender, e) => { panel.WriteData(); dialog.Close(); };
        reset.Click += (sender, e) => panel.ResetDefaultValue();
        buttons.Controls.Add(ok);
        buttons.Controls.Add(reset);
        // The fill panel is added before the bottom-docked buttons, so the buttons take the bottom
        // strip and the panel fills the rest.
        dialog.Controls.Add(panel);
        dialog.Controls.Add(buttons);
        panel.LoadData();
        Application.Run(dialog);
    }
}
