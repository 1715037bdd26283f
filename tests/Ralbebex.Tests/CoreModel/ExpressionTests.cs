using System.Collections.Generic;
using System.Globalization;
using Ralbebex.Mobile.Expressions;
using Xunit;

namespace Ralbebex.Tests.CoreModel
{
    [Collection("Resolver")]
    public class ExpressionTests
    {
        public class TItem { public string Purpose { get; set; } public decimal Qty { get; set; } }
        public class TJob { public string Name { get; set; } public List<TItem> Items { get; set; } }
        public class TStop
        {
            public string Name { get; set; }
            public string Phone { get; set; }
            public List<TJob> Jobs { get; set; }
        }

        static readonly TStop Stop = new TStop
        {
            Name = "Acme",
            Jobs = new List<TJob>
            {
                new TJob { Name = "J1", Items = new List<TItem> { new TItem { Purpose = "DEL", Qty = 2 }, new TItem { Purpose = "RET", Qty = 1 } } },
                new TJob { Name = "J2", Items = new List<TItem> { new TItem { Purpose = "DEL", Qty = 4 } } },
            }
        };

        static object Eval(string formula) => Expression.ParseAndEvaluate(formula, Stop);

        [Fact]
        public void FieldsFiltersAndAggregatesOverAStop()
        {
            CoreModelContainer.Start("<wGlnResponseCfg cmpop=\"1\" />");

            Assert.Equal("Acme", Eval("@Name"));
            Assert.Equal("Stop Acme", Eval("'Stop ' + @Name"));
            Assert.Equal(3, Eval("count(@Jobs.Items)"));
            Assert.Equal(6m, Eval("sum(@Jobs.Items{@Purpose = 'DEL'}.Qty)"));
            Assert.Equal("J2", Eval("@Jobs[1].Name"));
            Assert.Equal("J1, J2", Eval("comma(@Jobs.Name)"));
            Assert.Equal(4m, Eval("max(@Jobs.Items.Qty)"));
            Assert.Equal("CompleteJob", Eval("$RouteCompleteOperation as ''"));
        }

        [Fact]
        public void ConditionsArithmeticAndFallbacks()
        {
            CoreModelContainer.Start();

            Assert.Equal("big", Eval("sum(@Jobs.Items.Qty) > 5 ? 'big' : 'small'"));
            Assert.Equal(true, Eval("@Name = 'Acme' AND !(@Name LIKES 'x')"));
            Assert.Equal("n/a", Eval("@Phone ?? 'n/a'"));
            Assert.Equal(7L, Eval("add(3, 4)"));
            Assert.Equal(2, Eval("int!('2')"));
            Assert.Throws<ExpressionException>(() => Expression.Parse("'unclosed"));
        }

        [Fact]
        public void FractionalLiteralsCompareWithDecimalFieldsInACommaCulture()
        {
            CoreModelContainer.Start();
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(true, Eval("@Jobs[1].Items.Qty > 1.5"));
                Assert.Equal(false, Eval("@Jobs[1].Items.Qty > 4.5"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
