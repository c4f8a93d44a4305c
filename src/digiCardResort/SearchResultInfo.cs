/*
 * A mutable holder with no behaviour that pairs a Layout and a Hotel with the text, slot and
 * expiry details of one search result; each property keeps its default until it is set.
 */
using Tachosys.System;

namespace digiCardResort
{
  class SearchResultInfo
  {
    public SearchResultInfo()
    {
    }

    public Layout Layout { get; set; }
    public Hotel Hotel { get; set; }
    public string SerialNumber { get; set; }
    public int Slot { get; set; }
    public string AccountID { get; set; }
    public string Key { get; set; }
    public string Description { get; set; }
    public string CardNumber { get; set; }
    public string CompanyName { get; set; }
    public Tachosys.System.TimeReal CardExpiryDate { get; set; }

  }
}
