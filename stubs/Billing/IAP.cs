// Stand-in for the store billing plugin (Garlania.IAP.IAP and its callbacks), written from what
// src/ calls: not the real plugin and no real store. No product is listed and every purchase ends
// unpaid (cancelled by the player) unless a test sets answer.
using System;
using System.Collections.Generic;

namespace Garlania.IAP
{
    public class IAP
    {
        public delegate void OnInitialize(Result result);
        public delegate void OnGetProducts(Result result, List<Product> products);
        /// <summary>
        /// receipt is the purchase receipt (JSON) when the purchase is paid, else empty.
        /// </summary>
        public delegate void OnPurchase(Result result, string receipt);
        /// <summary>
        /// receipts are the paid purchases the store still holds for the game.
        /// </summary>
        public delegate void OnRemain(Result result, List<string> receipts);

        /// <summary>
        /// How the store answers a purchase. The codes match the SDK's billing states.
        /// </summary>
        public enum Answer
        {
            Cancelled = -2,
            Failed = -1,
            Paid = 0,
        }

        /// <summary>
        /// Every purchase ends with this answer. Only a test sets it to anything but Cancelled.
        /// </summary>
        public static Answer answer = Answer.Cancelled;

        private static readonly List<string> paidReceipts = new List<string>();

        public static void Initialize(OnInitialize onInitialize)
        {
            if (onInitialize != null)
                onInitialize(new Result(0, "store connected"));
        }

        public static void GetProducts(OnGetProducts onGetProducts)
        {
            if (onGetProducts != null)
                onGetProducts(new Result(0, "products listed"), new List<Product>());
        }

        /// <summary>
        /// Null when the store lists no product under PID.
        /// </summary>
        public static Product ProductInfo(string PID)
        {
            return null;
        }

        public static void Purchase(string PID, OnPurchase onPurchase)
        {
            Answer a = answer;
            string receipt = string.Empty;
            if (a == Answer.Paid)
            {
                receipt = string.Format("{{\"productId\":\"{0}\",\"transactionId\":\"{1}\"}}", PID, Guid.NewGuid().ToString("N"));
                paidReceipts.Add(receipt);
            }

            string message = a == Answer.Paid ? "paid" : (a == Answer.Failed ? "purchase failed" : "purchase cancelled");
            if (onPurchase != null)
                onPurchase(new Result((int)a, message + ": " + PID), receipt);
        }

        public static void Remain(OnRemain onRemain)
        {
            if (onRemain != null)
                onRemain(new Result(0, "remaining purchases"), new List<string>(paidReceipts));
        }
    }
}
