using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace SilverlightApplication1
{
    /// <summary>
    /// Encapsulates the WCF RIA Services context of the application.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the WebContext class.
        /// </summary>
        public WebContext()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the WebContext instance.
        /// </summary>
        public static new WebContext Current
        {
            // New hides the base property and gives a typed accessor to the same single instance.
            get
            {
                // This cast throws InvalidCastException if the current context was created as some
                // other WebContextBase type.
                return (WebContext)WebContextBase.Current;
            }
        }
        #endregion
    }
}
