/*
 * Holds untyped result objects together with a count and a checksum string.
 */
namespace UAWebCommon.Models;

public class Result
{
    public object[] Res { get; set; }

    public int Count { get; set; }

    public string CheckSum { get; set; }
}
