/*
 * Builds an in-memory, observable list of sample orders for data binding. The constructor creates
 * an empty ObservableCollection and fills it at once with fixed entries, so each new repository
 * starts with the same data. The list is exposed through OrderInfoCollection, and adding or
 * removing items raises CollectionChanged for bound views. Nothing in this class calls
 * RaisePropertyChanged.
 */
using System.Collections.ObjectModel;
using VelbeDex.ModelViews;

namespace VelbeDex
{
	internal class OrderInfoRepository : NotificationObject
	{
		/// <summary>
		/// Backing store shared by the property and GenerateOrders; it must be non-null before
		/// GenerateOrders runs.
		/// </summary>
		private ObservableCollection<OrderInfo> orderInfo;
		public ObservableCollection<OrderInfo> OrderInfoCollection
		{
			get
			{
				return orderInfo;
			}

			// Assigning a new collection only replaces the backing field; no PropertyChanged
			// notification is raised for OrderInfoCollection.
			set
			{
				orderInfo = value;				
			}
		}

		public OrderInfoRepository()
		{
			// Created before GenerateOrders because that method adds straight to orderInfo;
			// calling it first would throw a NullReferenceException.
			orderInfo = new ObservableCollection<OrderInfo>();
			GenerateOrders();
		}

		/// <summary>
		/// Adds 40 entries whose first argument runs from 1001 to 1040 in order. Later entries
		/// repeat earlier name, country, code and city combinations, and a code such as AROUT
		/// appears with several names, so none of the string fields is unique.
		/// </summary>
		private void GenerateOrders()
		{
			orderInfo.Add(new OrderInfo(1001, "Ana\u00A0Hardy", "Mexico", "ANATR", "Mexico\u00A0D.F."));
			orderInfo.Add(new OrderInfo(1002, "Ant\u00A0Fuller", "Mexico", "ANTON", "Mexico\u00A0D.F."));
			orderInfo.Add(new OrderInfo(1003, "Thomas\u00A0Hardy", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1004, "Tim\u00A0Adams", "Sweden", "BERGS", "Berlin"));
			orderInfo.Add(new OrderInfo(1005, "Hanna\u00A0Moos", "Germany", "BLAUS", "Mannheim"));
			orderInfo.Add(new OrderInfo(1006, "Andrew\u00A0Fuller", "France", "BLONP", "Strasbourg"));
			orderInfo.Add(new OrderInfo(1007, "Martin\u00A0King", "Spain", "BOLID", "Madrid"));
			orderInfo.Add(new OrderInfo(1008, "Lenny\u00A0Lin", "France", "BONAP", "Marseille"));
			orderInfo.Add(new OrderInfo(1009, "John\u00A0Carter", "Canada", "BOTTM", "Tsawassen"));
			orderInfo.Add(new OrderInfo(1010, "Lenny\u00A0King", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1011, "Anne\u00A0Wilson", "Germany", "BLAUS", "Mannheim"));
			orderInfo.Add(new OrderInfo(1012, "Ana\u00A0Kyle", "France", "BLONP", "Strasbourg"));
			orderInfo.Add(new OrderInfo(1013, "Gina Irene", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1014, "Maria\u00A0Anders", "Germany", "ALFKI", "Berlin"));
			orderInfo.Add(new OrderInfo(1015, "Ana\u00A0Hardy", "Mexico", "ANATR", "Mexico\u00A0D.F."));
			orderInfo.Add(new OrderInfo(1016, "Ant\u00A0Fuller", "Mexico", "ANTON", "Mexico\u00A0D.F."));
			orderInfo.Add(new OrderInfo(1017, "Thomas\u00A0Hardy", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1018, "Tim\u00A0Adams", "Sweden", "BERGS", "Berlin"));
			orderInfo.Add(new OrderInfo(1019, "Hanna\u00A0Moos", "Germany", "BLAUS", "Mannheim"));
			orderInfo.Add(new OrderInfo(1020, "Andrew\u00A0Fuller", "France", "BLONP", "Strasbourg"));
			orderInfo.Add(new OrderInfo(1021, "Martin\u00A0King", "Spain", "BOLID", "Madrid"));
			orderInfo.Add(new OrderInfo(1022, "Lenny\u00A0Lin", "France", "BONAP", "Marseille"));
			orderInfo.Add(new OrderInfo(1023, "John\u00A0Carter", "Canada", "BOTTM", "Tsawassen"));
			orderInfo.Add(new OrderInfo(1024, "Lenny\u00A0King", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1025, "Anne\u00A0Wilson", "Germany", "BLAUS", "Mannheim"));
			orderInfo.Add(new OrderInfo(1026, "Ana\u00A0Kyle", "France", "BLONP", "Strasbourg"));
			orderInfo.Add(new OrderInfo(1027, "Gina Irene", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1028, "Ana\u00A0Kyle", "France", "BLONP", "Strasbourg"));
			orderInfo.Add(new OrderInfo(1029, "Gina Irene", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1030, "Maria\u00A0Anders", "Germany", "ALFKI", "Berlin"));
			orderInfo.Add(new OrderInfo(1031, "Ana\u00A0Hardy", "Mexico", "ANATR", "Mexico\u00A0D.F."));
			orderInfo.Add(new OrderInfo(1032, "Ant\u00A0Fuller", "Mexico", "ANTON", "Mexico\u00A0D.F."));
			orderInfo.Add(new OrderInfo(1033, "Thomas\u00A0Hardy", "UK", "AROUT", "London"));
			orderInfo.Add(new OrderInfo(1034, "Tim\u00A0Adams", "Sweden", "BERGS", "Berlin"));
			orderInfo.Add(new OrderInfo(1035, "Hanna\u00A0Moos", "Germany", "BLAUS", "Mannheim"));
			orderInfo.Add(new OrderInfo(1036, "Andrew\u00A0Fuller", "France", "BLONP", "Strasbourg"));
			orderInfo.Add(new OrderInfo(1037, "Martin\u00A0King", "Spain", "BOLID", "Madrid"));
			orderInfo.Add(new OrderInfo(1038, "Lenny\u00A0Lin", "France", "BONAP", "Marseille"));
			orderInfo.Add(new OrderInfo(1039, "John\u00A0Carter", "Canada", "BOTTM", "Tsawassen"));
			orderInfo.Add(new OrderInfo(1040, "Lenny\u00A0King", "UK", "AROUT", "London"));
		}
	}
}
