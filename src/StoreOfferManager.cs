/*
 * Holds store offer packs built from XML and advances the user's special-offer timers.
 * GetSpecialOffers expires Running offers whose end time has passed, and optionally starts
 * NotSetted offers that have a positive duration. User data is saved once, only if some status
 * actually changed.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using Ixtefen;

public class StoreOfferManager {
	private DataManager dataManager;
	
	public StoreOfferManager(DataManager dataManager) {
		this.dataManager = dataManager;
	}
	
	//READING XML
	
	private StoreOfferPack[] _offerPacks;
	public StoreOfferPack[] offerPacks {
		get {
			return _offerPacks;
		}
	}
	
	public void SetOfferPacks(XmlNodeList offers) {
		
		// A null list keeps the current packs, while an empty list clears them.
		if( offers == null ) {
			return;
		}
		
		int length = offers.Count;
		if( length > 0 ) {
			_offerPacks = new StoreOfferPack[length];			
			int i = 0;
			foreach( XmlNode node in offers  ) {
				_offerPacks[ i++ ] = new StoreOfferPack( node );
			}
		}
		else {
			_offerPacks = null;
		}
	}
	
	public StoreOfferPack GetOfferPack(string id) {
		
		if( _offerPacks != null ) {
			foreach(StoreOfferPack offer in _offerPacks) {
				if( offer.id == id ) {
					return offer;
				}
			}
		}
		
		return null;
	}
	
	// SPECIAL OFFERS
	
	public List<SpecialOfferData> GetSpecialOffers( bool setNewOffersTimer ) {
		// Example: a NotSetted offer with duration 600 read at time 5000 becomes Running with
		// endTime 5600. Any later call at or after 5600 marks it Expired.
		UserData userData = dataManager.userData;
		List<SpecialOfferData> specialOffers = userData.specialOffers;
		if( specialOffers == null ) {
			return null;
		}
		
		long time = Utils.GetGMTInSeconds();
		bool saveUserData = false;
		foreach( SpecialOfferData offer in specialOffers ) {
			SpecialOfferData.SpecialOfferStatus status = offer.status;
			switch( status ) {
			case SpecialOfferData.SpecialOfferStatus.Running:
				if( offer.endTime <= time ) {
					bool expired = SpecialOfferExpired(offer.id, false);
					if( expired ) {
						saveUserData = true;
					}
				}
				break;
			case SpecialOfferData.SpecialOfferStatus.NotSetted:
				if( setNewOffersTimer ) {
					// At this moment, timer started for offer.
					
					long duration = offer.duration;
					// An offer with zero or negative duration stays NotSetted.
					if( duration > 0 ) {
						long endTime = time + duration;
						bool changed = userData.ChangeSpecialStatus(offer.id, offer.number, SpecialOfferData.SpecialOfferStatus.Running, offer.duration, endTime, false);
						if( changed ) {
							saveUserData = true;
						}
					}
				}
				break;
			}
		}
		
		if( saveUserData ) {
			userData.Save();
		}
		
		return specialOffers;
	}
	
	public bool SpecialOfferExpired(string offerId, bool save = true) {
		// Returns whether the stored status actually changed.
		bool changed = dataManager.userData.ChangeSpecialStatus( offerId, SpecialOfferData.SpecialOfferStatus.Expired, save );
		if( changed ) {
			return true;
		}
		
		return false;
	}
}
