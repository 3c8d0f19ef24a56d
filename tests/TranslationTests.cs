/*
 * Checks how a logic program of Domains, Predicates, Goals and Clauses sections is turned into
 * network weight matrices, which errors the translators report, and what the networks built from
 * those matrices settle to.
 */
using System.Collections.Generic;
using System.Linq;
using LinearAlgebraLibrary;
using Xunit;

namespace VisualLogic.Tests
{
    public class TranslationTests : EditorTest
    {
        const string Small = "Domains\nd={a,b}.\nPredicates\np=(d).\nq=(d).\nGoals\n?q(a).\nClauses\n";

        int literals, clauses;
        RMatrix inputHidden, hiddenOutput;
        Dictionary<string, List<string>> domains, predicates;
        List<string> goals, errors;

        /// <summary>
        /// Loads the program and fills the fields through the out parameters; advanced picks
        /// AdvancedTranslate, which takes ¬ as negation where Translate takes ~.
        /// </summary>
        bool Translate(string program, bool advanced = false)
        {
            Load(program);
            if (advanced)
                return editor.AdvancedTranslate(out literals, out clauses, out inputHidden, out hiddenOutput, out domains, out predicates, out goals, out errors);
            return editor.Translate(out literals, out clauses, out inputHidden, out hiddenOutput, out domains, out predicates, out goals, out errors);
        }

        [Theory]
        [InlineData("TpNN")]
        [InlineData("CILPNN")]
        public void DeductionAnswersTheGoals(string caption)
        {
            Load(Example);
            Click(caption);
            // Each goal is echoed, then every binding follows on its own line with two trailing
            // spaces, or True for a ground goal that holds.
            Assert.Equal(new[] { "Logic Program is successfully translated.", "goal: ?anc(ann,X).", "X=bob  ", "X=cat  ", "goal: ?~anc(cat,ann).", "True" }, ResultLines());
        }

        [Fact]
        public void TpNNWithNegationAnswersWithThreeValues()
        {
            Load("Domains\nd={a,b}.\nPredicates\np=(d).\nq=(d).\nGoals\n?¬q(a).\n?¬q(b).\n?p(X).\n?¬p(X).\nClauses\np(a).\n¬p(b).\n¬q(X):-p(X).\n");
            Click("TPNNWithNegation");
            // p(b) is stated false, so ¬q(X):-p(X) cannot give ¬q(b), and that goal answers No
            // rather than True.
            Assert.Equal(new[] { "Logic Program is successfully translated.", "goal: ?¬q(a).", "True", "goal: ?¬q(b).", "No", "goal: ?p(X).", "X=a  ", "goal: ?¬p(X).", "X=b  " }, ResultLines());
        }

        [Theory]
        [InlineData("Generate Tp")]
        [InlineData("Generate CILP")]
        [InlineData("Generate TP with Negation")]
        public void GenerateShowsTheNetworkRowByRow(string caption)
        {
            Load(Example.Replace("?~anc(cat,ann).\n", ""));
            Click(caption);
            List<string> lines = ResultLines().ToList();
            // Example gives 18 ground atoms and 38 hidden neurons, so each input row must hold 38
            // numbers, the hidden thresholds 38, and the last line one value per output neuron.
            Assert.Equal(new[] { "input neurons 18", "hidden neurons 38", "output neurons 18", "", "input-hidden weights:" }, lines.Take(5));
            string[][] rows = lines.Skip(5).TakeWhile(l => l != "").Select(l => l.Split(' ')).ToArray();
            Assert.Equal(18, rows.Length);
            Assert.All(rows, row => Assert.Equal(38, row.Select(double.Parse).Count(v => !double.IsNaN(v))));
            Assert.Equal(38, lines.Skip(lines.IndexOf("hidden thresholds:") + 1).First().Split(' ').Length);
            Assert.Equal(38, lines.Skip(lines.IndexOf("hidden-output weights :") + 1).TakeWhile(l => l != "").Count());
            Assert.Equal(18, lines.Last().Split(' ').Length);
        }

        [Fact]
        public void AProgramWithMistakesListsItsErrorsByLine()
        {
            Load(" \n\t\n");
            Click("TpNN");
            Assert.Equal(new[] { "Empty File!" }, ResultLines());

            Assert.False(Translate("p(a).\n" + Small.Replace("Clauses", "?r(a).\nClauses") + "~p(a).\n~p(X):-p(X).\nq(c).\np(a,b).\nq(a)\n"));
            Assert.Equal(new[]
            {
                "line 1:p(a). Sematic Error!",
                "line 9:?r(a). Predicate r doesn't exist.",
                "line 11:~p(a). fact cannot be negated atom.",
                "line 12:~p(X):-p(X). head cannot be negated atom.",
                "line 13:q(c). Domain d doesn't contain c .",
                "line 14:p(a,b). Predicate p has 1 variable(s).",
                "line 15:q(a) Sematic Error!",
            }, errors);

            // Empty parts of a statement, and constants of a domain that doesn't exist.
            foreach (bool advanced in new[] { false, true })
            {
                // Both translators must report the same four errors; the later uses of q over the
                // missing domain f add none.
                Assert.False(Translate("Domains\nd={a,b}.\ne=.\nPredicates\np=(d).\nq=(f).\nGoals\n?.\n?q(a).\nClauses\np(a):-p(b);.\nq(a).\n", advanced));
                Assert.Equal(new[] { "line 3:e=. Sematic Error!", "line 6:q=(f). Domain f doesn't exist.", "line 8:?. Sematic Error!", "line 11:p(a):-p(b);. Sematic Error!" }, errors);
            }
        }

        [Fact]
        public void TranslateLaysOutOneNeuronPerGroundAtomAndClause()
        {
            // d has 2 constants and e has 3, so p gives 2 atoms and q gives 2×3=6, 8 in all; p(X).
            // grounds to two facts, giving 3 clauses.
            Assert.True(Translate("Domains\nd={a,b}.\ne={x,y,z}.\nPredicates\np=(d).\nq=(d,e).\nGoals\n?p(a).\nClauses\nq(b,z):-p(a);~p(b).\np(X).\n"));
            Assert.Equal(8, literals);
            Assert.Equal(3, clauses);
            // Atoms run by predicate with the last argument fastest: p(a), p(b), q(a,x) up to
            // q(b,z); clause 0 weighs p(a) at 1 and ~p(b) at -1, and its head q(b,z) is output 7.
            Assert.Equal(new[] { 1.0, -1, 0, 0, 0, 0, 0, 0 }, Enumerable.Range(0, 8).Select(i => inputHidden[i, 0]));
            Assert.Equal(1, hiddenOutput[0, 7]);
            Assert.Equal(1, hiddenOutput[1, 0]);
            Assert.Equal(1, hiddenOutput[2, 1]);
        }

        [Fact]
        public void EachTranslatorTakesOnlyItsOwnNegationMark()
        {
            // The advanced translator accepts a negated head or fact and gives it output weight
            // -1: ¬q(a) is atom 2 and ¬p(b) is atom 1.
            Assert.True(Translate(Small + "¬q(a):-p(a).\n¬p(b).\n", true));
            Assert.Equal(-1, hiddenOutput[0, 2]);
            Assert.Equal(-1, hiddenOutput[1, 1]);
            // Each translator reads the other's mark as part of a predicate name.
            Assert.False(Translate(Small + "q(a):-~p(a).\n", true));
            Assert.Equal(new[] { "line 9:q(a):-~p(a). Predicate ~p doesn't exist." }, errors);
            Assert.False(Translate(Small + "q(a):-¬p(a).\n"));
            Assert.Equal(new[] { "line 9:q(a):-¬p(a). Predicate ¬p doesn't exist." }, errors);
        }
    
        // The networks' outputs are laid out p(a), p(b), q(a), q(b) for the Small programs.

        [Fact]
        public void HKNWReachesTheFixedPointOfANegatedBody()
        {
            // Outputs run p(a), p(b), q(a), q(b), r(a), r(b): q(a) follows from p(a), and
            // r(X):-~q(X) holds only for b.
            Assert.True(Translate(Small.Replace("q=(d).", "q=(d).\nr=(d).") + "p(a).\nq(X):-p(X).\nr(X):-~q(X).\n"));
            // Both weight matrices are set before generating is called, and TpFixedPoint runs
            // after it.
            HK94.HKNW network = new HK94.HKNW(literals, clauses) { input_hiden_weights = inputHidden, hiden_output_weights = hiddenOutput };
            network.generating();
            network.TpFixedPoint();
            Assert.Equal(new[] { 1.0, 0, 1, 0, 0, 1 }, Enumerable.Range(0, 6).Select(i => network.output[i]));
        }

        [Fact]
        public void AdvancedTpNWGivesANegatedHeadMinusOneAndLeavesTheUnknownAtZero()
        {
            // A negated body atom holds only where the atom is false: r(a) follows, r(b) stays unknown.
            Assert.True(Translate(Small.Replace("q=(d).", "q=(d).\nr=(d).") + "p(a).\n¬q(X):-p(X).\nr(X):-¬q(X).\n", true));
            AdvancedTp.AdvancedTpNW network = new AdvancedTp.AdvancedTpNW(literals, clauses) { input_hiden_weights = inputHidden, hiden_output_weights = hiddenOutput };
            network.generating();
            network.TpFixedPoint();
            // q(a) comes out -1 from the negated head, so r(a) holds; with q(b) left at 0, r(b)
            // stays 0.
            Assert.Equal(new[] { 1.0, 0, -1, 0, 1, 0 }, Enumerable.Range(0, 6).Select(i => network.output[i]));
        }

        [Fact]
        public void CILPNWSettlesAboveAminOrBelowAmaxWhenMAXpIsOne()
        {
            Assert.True(Translate(Small + "p(a).\nq(X):-p(X).\n"));
            CILP.CILPNW network = new CILP.CILPNW(literals, clauses) { input_hiden_weights = inputHidden, hiden_output_weights = hiddenOutput };
            network.generating();
            network.TpFixedPoint();
            Assert.Equal(1, network.MAXp);
            Assert.True(network.Amin > 0);
            // True atoms p(a) and q(a) must reach Amin, while false atoms p(b) and q(b) stay at or
            // below Amax.
            Assert.True(network.output[0] >= network.Amin && network.output[2] >= network.Amin);
            Assert.True(network.output[1] <= network.Amax && network.output[3] <= network.Amax);
        }
    }
}
