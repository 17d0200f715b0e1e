// Stand-in for the SystemTextJsonPatch package (not served here): a JSON-Patch document built from
// member expressions, with only the operations NorsaLix's DTOs build.
using System.Linq.Expressions;
using SystemTextJsonPatch.Operations;

namespace SystemTextJsonPatch
{
    public interface IJsonPatchDocument
    {
        IList<Operation> GetOperations();
    }

    public class JsonPatchDocument<TModel> : IJsonPatchDocument where TModel : class
    {
        public List<Operation<TModel>> Operations { get; } = new();

        public JsonPatchDocument<TModel> Replace<TProp>(Expression<Func<TModel, TProp>> path, TProp value)
        {
            Operations.Add(new Operation<TModel>("replace", GetPath(path), null, value));
            return this;
        }

        public IList<Operation> GetOperations() => Operations.Select(o => new Operation(o.Op, o.Path, o.From, o.Value)).ToList();

        // A member chain such as d => d.A.B gives "/A/B": the member names as they are written.
        private static string GetPath(LambdaExpression expression)
        {
            var segments = new List<string>();
            var body = expression.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : expression.Body;
            while (body is MemberExpression member)
            {
                segments.Insert(0, member.Member.Name);
                body = member.Expression;
            }
            if (body is not ParameterExpression)
                throw new InvalidOperationException($"The expression '{expression}' is not a member path.");
            return "/" + string.Join("/", segments);
        }
    }
}
