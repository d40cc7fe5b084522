/*
 * Kinds of tracking events; LinkClicked is the only one, with value 0.
 */
namespace lorvirex.TalraNia.DomainLayer.Core;

public enum OCTrackingTypes
{
    LinkClicked
}
