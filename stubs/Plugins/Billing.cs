// Stands in for the in-app billing plug-in that InAppPurchaseManager calls: no purchase is ever paid.
// Each purchase asked is logged and answered on the next frame through purchaseFailedEvent, unless a
// test has called AnswerPaidForTests(true), the only way to have it answered through
// purchaseSucceededEvent. purchaseCancelledEvent is never raised.
using UnityEngine;
using System;

public static class Billing
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;

	private static bool answerPaid;

	public static bool BillingSupported
	{
		get { return true; }
	}

	public static void AnswerPaidForTests(bool paid)
	{
		answerPaid = paid;
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("Billing: purchase asked for " + productId + (answerPaid ? " (answered paid for a test)" : " (answered unpaid)"));
		GameObject holder = new GameObject("BillingAnswer");
		UnityEngine.Object.DontDestroyOnLoad(holder);
		Answer answer = holder.AddComponent<Answer>();
		answer.productId = productId;
		answer.paid = answerPaid;
	}

	// Raises the answer in its first Update, on the frame after the purchase was asked.
	private class Answer : MonoBehaviour
	{
		public string productId;
		public bool paid;

		void Update()
		{
			Destroy(gameObject);
			if (paid)
			{
				if (purchaseSucceededEvent != null)
					purchaseSucceededEvent(productId);
			}
			else if (purchaseFailedEvent != null)
				purchaseFailedEvent("Purchase of " + productId + " was not paid");
		}
	}
}
