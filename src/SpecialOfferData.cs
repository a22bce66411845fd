/*
 * Holds one special offer's id, number, timing and status. GetOfferStatus parses a status name
 * case-sensitively; numeric text also parses ("2" gives Expired), and any other input, including
 * null, falls back to NotSetted.
 */
using System;

public class SpecialOfferData {
	public string id;
	public long number;
	public long duration;
	public long endTime;
	public SpecialOfferStatus status;

	public SpecialOfferData(string id, long number, long duration, long endTime, SpecialOfferStatus status) {
		this.id = id;
		this.number = number;
		this.duration = duration;
		this.endTime = endTime;
		this.status = status;
	}	
	
	public static SpecialOfferStatus GetOfferStatus(string type) {
		SpecialOfferStatus status = SpecialOfferStatus.NotSetted;
		try {
			status = (SpecialOfferStatus)Enum.Parse(typeof(SpecialOfferStatus), type);
		}
		catch(Exception) {
			
		}
		
		return status;
	}
	
	public enum SpecialOfferStatus {
		NotSetted,
		Running,
		Expired,
		Bought
	}
}
