/*
 * Requests a new order from a payment server. uid, goods_name and price go out as form fields. The
 * same three pairs, joined as key=value with &, are signed with HMAC-SHA1 under ApiKey together
 * with the method, a Unix timestamp and the request path. The Base64 digest travels in the
 * Authorization header and the timestamp in X-Mpay-Timestamp, so the server can rebuild the same
 * string. apply waits for the reply and reports a Payment holding either the order id or the
 * request error.
 */
using System;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;
using System.IO;


namespace AssemblyCSharp
{
	public class OrderApply : MonoBehaviour
	{
		private static readonly string GameId = "YOUR_GAME_ID";
		private static readonly string ApiKey = "YOUR_API_KEY";	
		/// <summary>
		/// The base address comes from the GAME_SERVER_URL environment variable when it is set,
		/// else from the built-in default; the path appended here must match the one signed in
		/// apply.
		/// </summary>
		private static string ApplyOrderUrl { get { return (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://service.mkey.163.com/") + "mpay/games/" + GameId + "/orders"; } }	

		private static byte[] HmacSha1Sign(string key, string input)
		{
			HMACSHA1 hmacsha1 = new HMACSHA1(System.Text.Encoding.GetEncoding("utf-8").GetBytes(key));
			byte[] dataBuffer = System.Text.Encoding.GetEncoding("utf-8").GetBytes(input);
			System.IO.MemoryStream inputStream = new System.IO.MemoryStream(dataBuffer);
			byte[] hashBytes = hmacsha1.ComputeHash(inputStream);
			return hashBytes;
		}

			
		private static int CurrentTimestamp()
		{
			// Unix time in UTC, in whole seconds, truncated to int.
			return (int)(DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
		}

		public static Payment apply(string uid, string goods_name, string price)
		{
			WWWForm form = new WWWForm();
			form.AddField("uid", uid);
			form.AddField("goods_name", goods_name);
			form.AddField("price", price);
						
			Dictionary<string, string> param = new Dictionary<string, string>();
			param.Add("uid", uid);
			param.Add("goods_name", goods_name);
			param.Add("price", price);	
			
			StringBuilder StrBuffer = new StringBuilder();
			int i = 0;
			foreach(string key in param.Keys)
			{
				if(i>0)
					StrBuffer.AppendFormat("&{0}={1}",key,param[key]);
				else
					StrBuffer.AppendFormat("{0}={1}",key,param[key]);

				++i;	
			}
			
			int timestamp = CurrentTimestamp();
			
			// The fields are newline-separated, so timestamp 100 gives POST, then 100, then
			// uid=a&goods_name=b&price=1, then the path.
			string toBeEncryptedString = "POST\n" + timestamp + "\n" + StrBuffer.ToString() + "\n" + "/mpay/games/" + GameId + "/orders";
			string binaryEncryptedString = System.Convert.ToBase64String(HmacSha1Sign(ApiKey, toBeEncryptedString));
			
			Hashtable headers = new Hashtable();
			headers.Add("Conent-Type", "application/x-www-form-urlencoded; charset=utf-8");
			headers.Add("Authorization", "MPAY :" + binaryEncryptedString);
			headers.Add("X-Mpay-Timestamp",""+timestamp);
			
			WWW www = new WWW(ApplyOrderUrl, form.data, headers);
			while (!www.isDone) ;
						
			Payment payment = new Payment();
			if (www.error == null)
			{
				string responseBody = www.text;
				
				JsonData jsonData = JsonMapper.ToObject(responseBody);
				JsonData orderJsonData = jsonData["order"];
				payment.success = true;
				payment.order_id = (string) orderJsonData["id"];
			}
			else
			{
				payment.success = false;
				payment.error_msg = www.error;
			}
			
			return payment;
		}
	}
	
	public class Payment
	{
		public bool success;
		public string order_id;
		public string error_msg;
	}
}
