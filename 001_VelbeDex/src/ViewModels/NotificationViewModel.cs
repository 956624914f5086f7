/*
 * Holds the notification state for binding, a device token and the subscribed topics, and wraps
 * each topic with a command that unsubscribes from it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.PlatformConfiguration;
using VelbeDex.Views;

namespace VelbeDex.ViewModels;

public partial class NotificationViewModel : ObservableObject
{
	/// <summary>
	/// ObservableProperty generates the public Token and SubscribedTopics properties with change
	/// notification from these fields. This is why the class must be partial.
	/// </summary>
	[ObservableProperty]
	string token;

	[ObservableProperty]
	SubscribedTopicViewModel[] subscribedTopics;
}


public class SubscribedTopicViewModel
{
	public SubscribedTopicViewModel(string topic, Func<string, Task> unsubscribeFunc)
	{
		Topic = topic;
		// The command passes this instance's Topic to the supplied function and runs it
		// asynchronously.
		UnsubscribeCommand = new AsyncRelayCommand(() => unsubscribeFunc(Topic));
	}

	public string Topic { get; }

	public ICommand UnsubscribeCommand { get; }
}
