/*
 * Bindable order row with five values that implements INotifyPropertyChanged itself. Each setter
 * raises PropertyChanged after every assignment, even when the new value equals the old one.
 */
using System.ComponentModel;

namespace VelbeDex.ModelViews {
	public class OrderInfo : INotifyPropertyChanged {
		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string Name) {
			// The event is null while nothing is subscribed, so this check skips raising it.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(Name));
		}
		#endregion

		private int orderID;
		private string customerID;
		private string customer;
		private string shipCity;
		private string shipCountry;

		public int OrderID {
			get { return orderID; }
			set {
				orderID = value;
				RaisePropertyChanged(nameof(OrderID));
			}
		}
		public string CustomerID {
			get { return customerID; }
			set {
				customerID = value;
				RaisePropertyChanged(nameof(CustomerID));
			}
		}
		public string ShipCountry {
			get { return shipCountry; }
			set {
				shipCountry = value;
				RaisePropertyChanged(nameof(ShipCountry));
			}
		}
		public string Customer {
			get { return customer; }
			set {
				customer = value;
				RaisePropertyChanged(nameof(Customer));
			}
		}
		
		public string ShipCity {
			get { return shipCity; }
			set {
				shipCity = value;
				RaisePropertyChanged(nameof(ShipCity));
			}
		}
		/// <summary>
		/// Assigns through the properties, so each of the five assignments raises PropertyChanged.
		/// The country argument comes third but is stored in ShipCountry, after Customer.
		/// </summary>
		public OrderInfo(int orderId, string customerId, string country,
			string customer, string shipCity) {
			this.OrderID = orderId;
			this.CustomerID = customerId;
			this.Customer = customer;
			this.ShipCountry = country;
			this.ShipCity = shipCity;
		}
		public OrderInfo() {
			
		}
	}
}
