// Stand-in for the WCF RIA Services client: queries a domain service over HTTP GET and keeps the loaded entities by identity.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text.Json;
using System.Windows;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class DomainClient
    {
        internal abstract IEnumerable<T> Query<T>(EntityQuery<T> query);
    }

    public class WebDomainClient<TContract> : DomainClient
    {
        static readonly HttpClient Http = new HttpClient();
        readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        /// <summary>
        /// This request is synchronous: the GET blocks until the answer arrives, and any HTTP or
        /// JSON failure is thrown out of Load. In RIA Services, Load returns at once and the result
        /// or error comes later through the operation.
        /// </summary>
        internal override IEnumerable<T> Query<T>(EntityQuery<T> query)
        {
            var service = serviceUri.IsAbsoluteUri ? serviceUri : new Uri(Application.Current.Host.Source, serviceUri);
            var address = service + "/" + query.QueryName + "?includeTotalCount=" + query.IncludeTotalCount + query.Options;
            return JsonSerializer.Deserialize<QueryResult<T>>(Http.GetStringAsync(address).GetAwaiter().GetResult()).RootResults;
        }
    }

    public abstract class DomainContext
    {
        readonly DomainClient domainClient;
        EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        public EntityContainer EntityContainer => entityContainer ??= CreateEntityContainer();

        protected abstract EntityContainer CreateEntityContainer();

        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (var parameter in GetType().GetMethod(methodName).GetParameters())
            {
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this) { MemberName = parameter.Name },
                    parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            }
        }

        /// <summary>
        /// The parameters, hasSideEffects and isComposable arguments are ignored, so the query
        /// carries only its name.
        /// </summary>
        protected EntityQuery<T> CreateQuery<T>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) => new EntityQuery<T> { QueryName = queryName };

        public LoadOperation Load<T>(EntityQuery<T> query) where T : Entity
        {
            return new LoadOperation { Entities = EntityContainer.GetEntitySet<T>().Attach(domainClient.Query(query)) };
        }
    }

    public class LoadOperation
    {
        public IEnumerable<Entity> Entities { get; internal set; }

        public event EventHandler Completed
        {
            add => value(this, EventArgs.Empty);
            remove { }
        }
    }

    public sealed class EntityQuery<T>
    {
        public string QueryName { get; internal set; }

        public bool IncludeTotalCount { get; set; }

        internal string Options { get; set; } = "";

        internal EntityQuery<T> With(string option) => new EntityQuery<T> { QueryName = QueryName, IncludeTotalCount = IncludeTotalCount, Options = Options + option };
    }

    public static class EntityQueryable
    {
        public static EntityQuery<T> OrderBy<T, TKey>(this EntityQuery<T> source, Expression<Func<T, TKey>> keySelector)
            => source.With("&orderby=" + ((MemberExpression)keySelector.Body).Member.Name);

        public static EntityQuery<T> Skip<T>(this EntityQuery<T> source, int count) => source.With("&skip=" + count);

        public static EntityQuery<T> Take<T>(this EntityQuery<T> source, int count) => source.With("&take=" + count);
    }

    public abstract class EntityContainer
    {
        readonly Dictionary<Type, object> entitySets = new Dictionary<Type, object>();

        /// <summary>
        /// supportedOperations is ignored.
        /// </summary>
        protected void CreateEntitySet<T>(EntitySetOperations supportedOperations) where T : Entity => entitySets[typeof(T)] = new EntitySet<T>();

        public EntitySet<T> GetEntitySet<T>() where T : Entity => (EntitySet<T>)entitySets[typeof(T)];
    }

    public enum EntitySetOperations
    {
        None
    }

    public sealed class EntitySet<T> : IEnumerable<T> where T : Entity
    {
        readonly Dictionary<object, T> entities = new Dictionary<object, T>();

        internal List<Entity> Attach(IEnumerable<T> loaded) => loaded.Select(e => (Entity)(entities.TryAdd(e.GetIdentity(), e) ? e : entities[e.GetIdentity()])).ToList();

        public IEnumerator<T> GetEnumerator() => entities.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Entity : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object GetIdentity() => null;

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void RaiseDataMemberChanging(string propertyName)
        {
        }

        protected void RaiseDataMemberChanged(string propertyName) => RaisePropertyChanged(propertyName);

        protected void ValidateProperty(string propertyName, object value) => Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
    }

    public static class EntityKey
    {
        public static object Create<T1, T2>(T1 value1, T2 value2) => (value1, value2);
    }

    public class QueryResult<T>
    {
        public IEnumerable<T> RootResults { get; set; }
    }

    public class ChangeSetEntry
    {
    }

    public class DomainServiceFault
    {
    }

    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        protected WebContextBase()
        {
            Current = this;
        }

        public static WebContextBase Current { get; private set; }
    }
}

namespace System.ServiceModel.Web
{
    public sealed class WebGetAttribute : Attribute
    {
    }
}
