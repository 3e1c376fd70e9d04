/*
 * Drives the module's assertions as the host does, through Models.Run: Initialize on a
 * specification, the engine name, then RunVerification. Each test checks the verdict or the result
 * text. The default specification fixes x = 1, so goal holds everywhere and never holds nowhere.
 * The tests also touch shared state outside the assertions: the PARUltility flags, the registry's
 * .rts key and Console.Out. They exercise the settings panel, the sample model texts and
 * Constraint's self-check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.Ultility;
using PAT.PAR.Assertions;
using PAT.PAR.GUI;
using PAT.PAR.LTS;
using PAT.PAR.Ultility;
using Xunit;
using static PAT.PAR.Tests.Models;

namespace PAT.PAR.Tests
{
    /// <summary>The module's parts used as the host uses them; each assertion: construct, Initialize, RunVerification, GetResultString.</summary>
    public class ModuleTests
    {
        /// <summary>
        /// The pairs keep the order given, e.g. ("b", 4), ("a", 2) lists b first. This lets test
        /// 514 check a reference valuation that is not in declaration order.
        /// </summary>
        static List<KeyValuePair<string, Expression>> Reference(params (string name, int value)[] values)
        {
            return values.Select(v => new KeyValuePair<string, Expression>(v.name, new IntConstant(v.value))).ToList();
        }

        [Theory]
        [InlineData("With state equivalence reduction")]
        [InlineData("Without state equivalence reduction")]
        public void InverseMethodFindsTheConstraintOfTheReferenceValuation(string engine)
        {
            // With p = 3, the timeout at 5 cannot fire inside within[p]. The constraint found is 0
            // <= p & p < 5, and p < 5 is the one inequality reported as added.
            string below = Run(new PARInverseMethod(P(), Reference(("p", 3))), engine).GetResultString();
            Assert.Contains("    0 <= p\n& p < 5\n", below);
            Assert.EndsWith("Inequalities added by IM:\r\n1)     p < 5\r\n".Replace("\r\n", Environment.NewLine), below);

            // With p = 7, the zone is 5 <= p and no inequality is listed after the heading. The
            // result text also names the chosen engine in lower case.
            string above = Run(new PARInverseMethod(P(), Reference(("p", 7))), engine).GetResultString();
            Assert.Contains("    5 <= p" + Environment.NewLine, above);
            Assert.EndsWith("Inequalities added by IM:" + Environment.NewLine, above);
            Assert.Contains(engine.ToLower(), above);

            // W() = ((Skip waituntil[a]) within[b]) terminates only when a <= b. The values are listed
            // out of declaration order, as a model text may write them.
            DefinitionRef w = Define("W", new PARWithinProcess(new PARWaituntilProcess(new Skip(), new Variable("a"), 0), new Variable("b"), 0));
            // a = 2, b = 4 lies where W terminates and gives a <= b. In test 515, a = 4, b = 2
            // gives the other side, b < a.
            Assert.Contains("& a <= b\n", Run(new PARInverseMethod(w, Reference(("b", 4), ("a", 2))), engine, Spec("a", "b")).GetResultString());
            Assert.Contains("& b < a\n", Run(new PARInverseMethod(w, Reference(("b", 2), ("a", 4))), engine, Spec("a", "b")).GetResultString());
        }

        [Fact]
        public void SynthesisListsTheParameterConstraintsWhereTheConditionHolds()
        {
            // Goal holds in every state, and the result lists 5 <= p as the second constraint.
            // Never holds nowhere, so the verdict is not VALID and no numbered constraint appears.
            PARSynthesisReachability goal = Run(new PARSynthesisReachability(P(), "goal"));
            Assert.Equal(VerificationResultType.VALID, goal.VerificationOutput.VerificationResult);
            Assert.Contains("2)     5 <= p", goal.GetResultString());

            PARSynthesisReachability never = Run(new PARSynthesisReachability(P(), "never"));
            Assert.NotEqual(VerificationResultType.VALID, never.VerificationOutput.VerificationResult);
            Assert.DoesNotContain("1)", never.GetResultString());
        }

        [Fact]
        public void DeadlockAndNontermination()
        {
            // P's timeout leads, by a silent step, to a stuck Stop; Skip only terminates.
            Assert.Contains("P() deadlockfree) is NOT valid", Run(new PARAssertionDeadLock(P())).GetResultString());
            // The timeout's Stop has the same ID as the Stop that Skip's "terminate" reaches first.
            Assert.Contains("T() deadlockfree) is NOT valid", Run(new PARAssertionDeadLock(Define("T", new TimeOutProcess(new Skip(), new Stop(), new IntConstant(5), 0)))).GetResultString());
            // The second constructor argument, true, turns the check into nontermination. Skip
            // terminates, so that fails, while Q's timeout cycle never ends.
            Assert.Contains("S() deadlockfree) is VALID", Run(new PARAssertionDeadLock(Define("S", new Skip()))).GetResultString());
            Assert.Contains("S() nonterminating) is NOT valid", Run(new PARAssertionDeadLock(Define("S", new Skip()), true)).GetResultString());
            Assert.Contains("Q() nonterminating) is VALID", Run(new PARAssertionDeadLock(Q(), true)).GetResultString());
        }

        [Fact]
        public void Divergence()
        {
            // Q's endless cycle of silent timeout steps counts as divergence; P has no such cycle.
            Assert.Contains("Q() divergencefree) is NOT valid", Run(new PARAssertionDivergence(Q())).GetResultString());
            Assert.Contains("P() divergencefree) is VALID", Run(new PARAssertionDivergence(P())).GetResultString());
        }

        [Fact]
        public void ReachabilityWithMinAndMax()
        {
            // Goal holds wherever x = 1, so x + 1 peaks at 2. Never is reached nowhere, so the MIN
            // query on x gives INVALID.
            Expression xPlus1 = new PrimitiveApplication("+", new Variable("x"), new IntConstant(1));
            Assert.Contains("The maximum value of (x + 1) is 2.",
                Run(new PARAssertionReachabilityWith(P(), "goal", QueryConstraintType.MAX, xPlus1)).GetResultString());
            PARAssertionReachabilityWith never = Run(new PARAssertionReachabilityWith(P(), "never", QueryConstraintType.MIN, new Variable("x")));
            Assert.Equal(VerificationResultType.INVALID, never.VerificationOutput.VerificationResult);

            PARAssertionReachabilityWith infinite = new PARAssertionReachabilityWith(Define("A", new Abstracted()), "goal", QueryConstraintType.MIN, new Variable("x"));
            // Initialize rejects the process because MustBeAbstracted returns true, before any
            // verification runs.
            Assert.Throws<ParsingException>(() => infinite.Initialize(Spec()));
        }

        /// <summary>A process with infinitely many states, which must be abstracted.</summary>
        class Abstracted : PARProcess
        {
            public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep) { return new List<PARConfiguration>(); }
            public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping) { return this; }
            /// <summary>
            /// Only this answer matters to the test; the empty MoveOneStep and the unchanged
            /// ClearConstant are never reached.
            /// </summary>
            public override bool MustBeAbstracted() { return true; }
        }

        [Fact]
        public void TracesRefinement()
        {
            DefinitionRef skip = Define("S", new Skip()), stop = Define("T", new Stop());
            // The first argument is the process checked against the second. Stop's traces lie
            // within Skip's, but Skip's terminate is not a trace of Stop.
            Assert.Equal(VerificationResultType.VALID, Run(new PARAssertionRefinement(stop, skip)).VerificationOutput.VerificationResult);
            Assert.Contains("S() refines T()) is NOT valid", Run(new PARAssertionRefinement(skip, stop)).GetResultString());
        }

        [Fact]
        public void FailuresRefinement()
        {
            DefinitionRef stop = Define("T", new Stop());
            DefinitionRef skipOrStop = Define("R", new TimeOutProcess(new Skip(), new Stop(), new IntConstant(5), 0));
            // Stop refines R because R's timeout reaches a stuck Stop, whose refusals cover Stop's
            // own.
            Assert.Equal(VerificationResultType.VALID, Run(new PARAssertionRefinementF(stop, skipOrStop)).VerificationOutput.VerificationResult);
            // Stop refuses the termination that Skip offers.
            Assert.Contains("T() refines<F> S()) is NOT valid", Run(new PARAssertionRefinementF(stop, Define("S", new Skip()))).GetResultString());
        }

        [Fact]
        public void FailuresDivergenceRefinement()
        {
            // Any process refines itself, including one that diverges.
            Assert.Equal(VerificationResultType.VALID, Run(new PARAssertionRefinementFD(Q(), Q())).VerificationOutput.VerificationResult);
            // Q diverges where T does not; failures alone can't tell them apart.
            DefinitionRef stop = Define("T", new TimeOutProcess(new Stop(), new Stop(), new IntConstant(1), 0));
            Assert.Equal(VerificationResultType.VALID, Run(new PARAssertionRefinementF(Q(), stop)).VerificationOutput.VerificationResult);
            Assert.Contains("Q() refines<FD> T()) is NOT valid", Run(new PARAssertionRefinementFD(Q(), stop)).GetResultString());
        }

        [Fact]
        public void OptionPanelLoadsWritesAndResetsTheSettings()
        {
            // The panel is shown inside a form, because a WinForms control reports Visible as true
            // only once its parent is shown.
            using (Form dialog = new Form())
            {
                OptionPanel panel = new OptionPanel();
                dialog.Controls.Add(panel);
                dialog.Show();
                CheckBox tauUrgent = (CheckBox)panel.Controls["CheckBox_TauUrgent"];
                CheckBox linkRts = (CheckBox)panel.Controls["CheckBox_LinkRTS"];
                Assert.True(tauUrgent.Visible && linkRts.Visible);

                // LoadData copies the static flags into the boxes, and WriteData copies them back.
                // With LinkRTS checked, WriteData registers the .rts open command on this
                // executable; unchecked, it removes the .rts key.
                PARUltility.TAU_URGENT = true;
                PARUltility.LINK_PAR = false;
                panel.LoadData();
                Assert.True(tauUrgent.Checked);
                Assert.False(linkRts.Checked);

                tauUrgent.Checked = false;
                linkRts.Checked = true;
                panel.WriteData();
                Assert.False(PARUltility.TAU_URGENT);
                Assert.True(PARUltility.LINK_PAR);
                using (RegistryKey open = Registry.ClassesRoot.OpenSubKey(@".rts\shell\open\command"))
                    Assert.Equal(Application.ExecutablePath + " \"%1\"", open.GetValue(""));

                linkRts.Checked = false;
                panel.WriteData();
                Assert.Null(Registry.ClassesRoot.OpenSubKey(".rts"));

                tauUrgent.Checked = true;
                // Reset clears TauUrgent and checks LinkRTS, whatever the boxes held before.
                panel.ResetDefaultValue();
                Assert.False(tauUrgent.Checked);
                Assert.True(linkRts.Checked);
            }
        }

        [Fact]
        public void SampleModelTexts()
        {
            Assert.Contains("Heart() =", Examples.LoadTimedPaceMaker());
            Assert.Contains("//the button class", Examples.LoadLightControlSystem());
            // The first argument of LoadParFischer changes the text it produces, here 2 against 3.
            Assert.NotEqual(Examples.LoadParFischer(2, 1, 2), Examples.LoadParFischer(3, 1, 2));

            // The cube starts with nine facelets of each colour, and each job of the job shop frees every machine it takes.
            string cube = Examples.LoadRubiksCube();
            // The slice runs from the Cubix declaration to its first "];", so colour words
            // elsewhere in the model are not counted.
            int start = cube.IndexOf("var Cubix = [");
            string cubix = cube.Substring(start, cube.IndexOf("];", start) - start);
            foreach (string colour in new[] { "white", "yellow", "red", "blue", "green", "orange" })
                Assert.Equal(9, Regex.Matches(cubix, colour).Count);
            string jobShop = Examples.LoadJobShop();
            // For each of the machines m1 to m4, the count of "mN = 1}" must equal the count of
            // "mN = 0}", e.g. "m1 = 1}" against "m1 = 0}".
            for (int m = 1; m <= 4; m++)
                Assert.Equal(Regex.Matches(jobShop, "m" + m + " = 1}").Count, Regex.Matches(jobShop, "m" + m + " = 0}").Count);
        }

        [Fact]
        public void ZoneSelfCheckPrintsThenThrows()
        {
            // The self-check prints through Console, so output is captured in printed. The finally
            // block restores the real writer even when the assertion fails.
            Spec("u3", "u5");
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                // Assert.Throws needs the exact type, so RunTests must throw a plain Exception
                // after printing its results.
                Exception e = Assert.Throws<Exception>(() => Constraint.RunTests());
                Assert.Equal("Tests in progress.", e.Message);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("%%%%% C1 with 3 par ineq:", printed.ToString());
            Assert.Contains("Ending tests", printed.ToString());
        }
    }
}
