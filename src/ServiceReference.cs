/*
 * Declares the catalogue's data contract, a service contract with one asynchronous operation, and
 * a client that runs that operation through ClientBase. GetItemsAsync hands InvokeAsync three
 * delegates. OnBeginGetItems starts the call on the channel through the explicit Service1
 * implementation. OnEndGetItems wraps the returned collection in a one-element array.
 * OnGetItemsCompleted turns the finished call into GetItemsCompletedEventArgs and raises
 * GetItemsCompleted. The constructor reads the endpoint address from an embedded XML resource and
 * builds a default BasicHttpBinding in code.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;

namespace SnowboardShop.SnowboardShopService
{
    /// <summary>
    /// One board of the catalogue, as the shop's service sends it.
    /// </summary>
    [DataContract(Name = "Item", Namespace = "http://schemas.datacontract.org/2004/07/SnowboardShopService")]
    public class Item
    {
        /// <summary>
        /// A DataMember without a Name is serialized under the property's own name, so every
        /// property name here must match the service's element names exactly, case included.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public double Length { get; set; }

        [DataMember]
        public double Size { get; set; }

        [DataMember]
        public double Nosewidth { get; set; }

        [DataMember]
        public double WaistWidth { get; set; }

        [DataMember]
        public double TailWidth { get; set; }

        [DataMember]
        public double Stance { get; set; }

        [DataMember]
        public int Price { get; set; }

        [DataMember]
        public bool NewModel { get; set; }

        [DataMember]
        public bool Promotion { get; set; }

        [DataMember]
        public int Category { get; set; }

        [DataMember]
        public string Target { get; set; }
    }

    [ServiceContract(ConfigurationName = "SnowboardShopService.Service1")]
    public interface Service1
    {
        /// <summary>
        /// AsyncPattern makes WCF treat BeginGetItems and EndGetItems as the one operation
        /// GetItems; the Action and ReplyAction strings must equal the ones the service expects and
        /// sends.
        /// </summary>
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/Service1/GetItems", ReplyAction = "http://tempuri.org/Service1/GetItemsResponse")]
        IAsyncResult BeginGetItems(AsyncCallback callback, object asyncState);

        ObservableCollection<Item> EndGetItems(IAsyncResult result);
    }

    public class GetItemsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Throws the call's error, if it failed.
        /// </summary>
        public ObservableCollection<Item> Result
        {
            get
            {
                // A failed call throws a TargetInvocationException whose inner exception is the
                // error, and a cancelled call throws InvalidOperationException.
                base.RaiseExceptionIfNecessary();
                // Index 0 holds the collection because OnEndGetItems returns a one-element array.
                return (ObservableCollection<Item>)this.results[0];
            }
        }
    }

    /// <summary>
    /// Calls the shop's service at the endpoint that ServiceReferences.ClientConfig gives. The
    /// completion is posted to the calling thread's synchronization context.
    /// </summary>
    public class Service1Client : ClientBase<Service1>, Service1
    {
        public Service1Client()
            : base(new BasicHttpBinding(), ConfiguredAddress())
        {
        }

        public event EventHandler<GetItemsCompletedEventArgs> GetItemsCompleted;

        public void GetItemsAsync()
        {
            base.InvokeAsync(new BeginOperationDelegate(this.OnBeginGetItems), null, new EndOperationDelegate(this.OnEndGetItems), new SendOrPostCallback(this.OnGetItemsCompleted), null);
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through a Service1 reference, as
        /// OnBeginGetItems and OnEndGetItems do with their casts.
        /// </summary>
        IAsyncResult Service1.BeginGetItems(AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetItems(callback, asyncState);
        }

        ObservableCollection<Item> Service1.EndGetItems(IAsyncResult result)
        {
            return base.Channel.EndGetItems(result);
        }

        private IAsyncResult OnBeginGetItems(object[] inValues, AsyncCallback callback, object asyncState)
        {
            return ((Service1)this).BeginGetItems(callback, asyncState);
        }

        private object[] OnEndGetItems(IAsyncResult result)
        {
            return new object[] { ((Service1)this).EndGetItems(result) };
        }

        private void OnGetItemsCompleted(object state)
        {
            InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
            // With no handler attached, the results and any error are dropped.
            if (this.GetItemsCompleted != null)
            {
                this.GetItemsCompleted(this, new GetItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        private static EndpointAddress ConfiguredAddress()
        {
            // GetManifestResourceStream gives null when the assembly has no resource of exactly
            // this name.
            using (Stream stream = typeof(Service1Client).Assembly.GetManifestResourceStream("ServiceReferences.ClientConfig"))
            {
                // Element gives null for a missing element, so a config without
                // system.serviceModel, client or endpoint fails here; only the first endpoint
                // element is used.
                XElement endpoint = XElement.Load(stream).Element("system.serviceModel").Element("client").Element("endpoint");
                return new EndpointAddress(endpoint.Attribute("address").Value);
            }
        }
    }
}
