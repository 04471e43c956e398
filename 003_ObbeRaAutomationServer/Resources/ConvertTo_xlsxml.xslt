<?xml version="1.0" encoding="utf-8"?>
<!-- Document/Line/Item rows as an Excel 2003 XML (SpreadsheetML) workbook with one sheet. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns="urn:schemas-microsoft-com:office:spreadsheet"
	xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
	<xsl:output method="xml" indent="yes"/>
	<xsl:template match="/">
		<xsl:processing-instruction name="mso-application">progid="Excel.Sheet"</xsl:processing-instruction>
		<Workbook>
			<Worksheet ss:Name="Sheet1">
				<Table>
					<xsl:for-each select="Document/Line">
						<Row>
							<xsl:for-each select="Item">
								<Cell><Data ss:Type="String"><xsl:value-of select="."/></Data></Cell>
							</xsl:for-each>
						</Row>
					</xsl:for-each>
				</Table>
			</Worksheet>
		</Workbook>
	</xsl:template>
</xsl:stylesheet>
