<%@ Page Language="C#" AutoEventWireup="false" Inherits="SvgChart.ChartPage" %>
