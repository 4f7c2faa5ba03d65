/*
 * Client proxy for a domain service exposing one query for order detail rows and a submit
 * operation. NorthwindDomainContext wraps a WebDomainClient over the service contract, builds an
 * entity container holding a single Order_Detail set, and creates the query whose results load
 * into that set. Order_Detail carries five serialized fields; its setters validate and raise
 * notifications only when the value actually changes, and its identity is the pair of OrderID and
 * ProductID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using System.ComponentModel.DataAnnotations;
namespace SilverlightApplication1.Web
{
    /// <summary>
    /// The DomainContext corresponding to the 'NorthwindDomainService' DomainService.
    /// </summary>
    public sealed class NorthwindDomainContext : DomainContext
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class.
        /// </summary>
        public NorthwindDomainContext() :
            this(new WebDomainClient<INorthwindDomainServiceContract>(new System.Uri("SilverlightApplication1-Web-NorthwindDomainService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class.
        /// </summary>
        public NorthwindDomainContext(System.Uri serviceUri) :
            this(new WebDomainClient<INorthwindDomainServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class.
        /// </summary>
        public NorthwindDomainContext(DomainClient domainClient) :
            base(domainClient)
        {
        }


        /// <summary>
        /// Gets the <see cref="EntitySet{Order_Detail}"/> of <see cref="Order_Detail"/> entities belonging to this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Order_Detail> Order_Details
        {
            get
            {
                // Returns the set registered in the container built by CreateEntityContainer.
                return this.EntityContainer.GetEntitySet<Order_Detail>();
            }
        }


        /// <summary>
        /// Creates a new <see cref="EntityQuery{Order_Detail}"/> instance for the Order_Details query.
        /// </summary>
        public EntityQuery<Order_Detail> GetOrder_DetailsQuery()
        {
            // Checks the operation name and its empty parameter list before the query is created.
            this.ValidateMethod("GetOrder_DetailsQuery", null);
            // The query is marked as having no side effects and as composable, so callers can
            // append OrderBy, Skip and Take before loading.
            return base.CreateQuery<Order_Detail>("GetOrder_Details", null, false, true);
        }

        /// <summary>
        /// The base class calls this to obtain the container that decides which entity sets the
        /// context can track.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new NorthwindDomainContextEntityContainer();
        }

        /// <summary>
        /// Defines the ServiceContract for the 'NorthwindDomainService' DomainService.
        /// </summary>
        [ServiceContract()]
        public interface INorthwindDomainServiceContract
        {

            /// <summary>
            /// Begin/End pairs follow the asynchronous pattern; WebGet sends this query as an HTTP
            /// GET, matching its lack of side effects.
            /// </summary>
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/NorthwindDomainService/GetOrder_Details", ReplyAction = "http://tempuri.org/NorthwindDomainService/GetOrder_DetailsResponse")]
            [FaultContract(typeof(DomainServiceFault), Name = "DomainServiceFault", Namespace = "DomainServices", Action = "http://tempuri.org/NorthwindDomainService/GetOrder_DetailsDomainServiceFault")]
            [WebGet()]
            System.IAsyncResult BeginGetOrder_Details(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// The result wraps the returned entities together with their total count when one is
            /// requested.
            /// </summary>
            QueryResult<Order_Detail> EndGetOrder_Details(System.IAsyncResult result);

            /// <summary>
            /// The change set carries the client's tracked changes to the service; the End call
            /// returns the processed entries.
            /// </summary>
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/NorthwindDomainService/SubmitChanges", ReplyAction = "http://tempuri.org/NorthwindDomainService/SubmitChangesResponse")]
            [FaultContract(typeof(DomainServiceFault), Name = "DomainServiceFault", Namespace = "DomainServices", Action = "http://tempuri.org/NorthwindDomainService/SubmitChangesDomainServiceFault")]
            System.IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);

            IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }

        /// <summary>
        /// Defines the EntityContainer for the NorthwindDomainContext domain context.
        /// </summary>
        internal sealed class NorthwindDomainContextEntityContainer : EntityContainer
        {
            public NorthwindDomainContextEntityContainer()
            {
                // With no operations allowed, entities can be loaded and tracked, but not added,
                // edited or removed through this set.
                this.CreateEntitySet<Order_Detail>(EntitySetOperations.None);
            }
        }
    }

    /// <summary>
    /// Represents the Order_Detail entity.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/SilverlightApplication1.Web")]
    public sealed class Order_Detail : Entity
    {

        private float _discount;

        private int _orderID;

        private int _productID;

        private short _quantity;

        private decimal _unitPrice;

        public Order_Detail()
        {
        }


        [DataMember()]
        public float Discount
        {
            get
            {
                return this._discount;
            }
            set
            {
                // Equal values return at once, skipping validation and every change notification.
                if ((this._discount != value))
                {
                    // The pending change is signalled before validation and assignment, so change
                    // tracking sees the old value before the field is overwritten.
                    this.RaiseDataMemberChanging("Discount");
                    this.ValidateProperty("Discount", value);
                    this._discount = value;
                    this.RaiseDataMemberChanged("Discount");
                }
            }
        }


        /// <summary>
        /// OrderID and ProductID together form the key; they may take an initial value but are not
        /// editable afterwards, and their original values travel back to the service on submit.
        /// </summary>
        [Key()]
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal()]
        public int OrderID
        {
            get
            {
                return this._orderID;
            }
            set
            {
                if ((this._orderID != value))
                {
                    // Unlike the non-key setters, no DataMemberChanging/Changed pair is raised
                    // here, only the plain property change notification.
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }


        [Key()]
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }

        [DataMember()]
        public short Quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                if ((this._quantity != value))
                {
                    this.RaiseDataMemberChanging("Quantity");
                    this.ValidateProperty("Quantity", value);
                    this._quantity = value;
                    this.RaiseDataMemberChanged("Quantity");
                }
            }
        }


        [DataMember()]
        public decimal UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                if ((this._unitPrice != value))
                {
                    this.RaiseDataMemberChanging("UnitPrice");
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }

        /// <summary>
        /// Computes the value of the entity's identity.
        /// </summary>
        /// <returns>An object containing the entity's identity.</returns>
        public override object GetIdentity()
        {
            // OrderID 10248 with ProductID 11 and OrderID 10248 with ProductID 42 give two
            // distinct identities, while two rows sharing both values resolve to one entity in the
            // set.
            return EntityKey.Create(this.OrderID, this.ProductID);
        }
    }
}
