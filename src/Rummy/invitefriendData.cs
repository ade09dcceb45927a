/*
 * Holds one friend entry's picture, name and id, and sends an invitation for the ids in a JSON
 * array through the socket.
 */
using BestHTTP;
using BestHTTP.Cookies;
using BestHTTP.JSON;
using BestHTTP.Logger;
using BestHTTP.SecureProtocol.Org.BouncyCastle.Asn1.Ocsp;
using DG.Tweening;
using System;
using System.Linq.Expressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Rummy
{
    public class invitefriendData : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty JSON array; SendInvitation passes it on unchanged.
        /// </summary>
        public JSONObject listOffrienduserid = new JSONObject(JSONObject.Type.ARRAY);

        public Image profilePic;
        public Text friendName;
        public string frienduserid;

        public void SendInvitation()
        {
            SocketHendler.Inst.SendData(SocketEventManager.Inst.SINV(listOffrienduserid));
        }
    }
}
