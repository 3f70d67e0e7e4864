/*
 * Declares a message popup with no state of its own, whose show step ignores any passed parameters
 * and always returns true.
 */
using UnityEngine;
using MideRel;
using System;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;




	namespace PirateKings.GUI.Side_Menu.MessagePopups
	{
		public class SessionExpiredMessagePopup : AbstractMessagePopup
		{
			



		    public SessionExpiredMessagePopup()
		        : base()
		    {
		        
		    }

		    protected override bool InternalShow(params System.Object[] param)
		    {
		        return true;
		    }



		
		}
	}
